/// <summary>
/// Lists real raid opening members from Start 0 to Battle 6, with CNT equal to 7.
/// </summary>
public enum eOpening_RealRaid
{
    Start,
    Focus_0,
    Focus_1,
    EnterDungeon,
    Appear,
    Land,
    Battle,
    CNT,
}
