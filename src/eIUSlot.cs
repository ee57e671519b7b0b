/// <summary>
/// BASE is 0, and SOURCE_0 to SOURCE_4 are 1 to 5, so source index = value - 1.
/// </summary>
public enum eIUSlot
{
    BASE,
    SOURCE_0,
    SOURCE_1,
    SOURCE_2,
    SOURCE_3,
    SOURCE_4,
    CNT,
}
