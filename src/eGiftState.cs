/// <summary>
/// Lists three gift states, Incomplete 0, Possible 1 and Complete 2, with CNT equal to 3.
/// </summary>
public enum eGiftState
{
    Incomplete,
    Possible,
    Complete,
    CNT,
}
