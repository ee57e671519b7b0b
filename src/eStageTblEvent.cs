/// <summary>
/// Lists stage table events from Mob_0 to ExpGold, valued 0 to 7, with CNT equal to 8.
/// </summary>
public enum eStageTblEvent
{
    Mob_0,
    Mob_1,
    Mob_2,
    Mob_3,
    Sp,
    Ap,
    RandBoss,
    ExpGold,
    CNT,
}
