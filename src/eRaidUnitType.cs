/// <summary>
/// Lists raid unit types Balista 0 and Blocker 1, with CNT equal to 2.
/// </summary>
public enum eRaidUnitType
{
    Balista,
    Blocker,
    CNT,
}
