/// <summary>
/// Lists party positions: five slots valued 0 to 4, then Pet 5, with CNT equal to 6.
/// </summary>
public enum ePartyPos
{
    FrontLeft,
    FrontRight,
    BackLeft,
    BackMid,
    BackRight,
    Pet,
    CNT
}
