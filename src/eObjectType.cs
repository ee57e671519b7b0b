/// <summary>
/// Lists object types EndlessDungeon 0, ETC1 1 and ETC2 2, with CNT equal to 3.
/// </summary>
public enum eObjectType
{
    EndlessDungeon,
    ETC1,
    ETC2,
    CNT,
}
