/// <summary>
/// Lists statistics from Kill 0 to HealthRecovery 5, with CNT equal to 6.
/// </summary>
public enum eStatistic
{
    Kill,
    TotalDmg,
    AdDmg,
    ApDmg,
    TakenDmg,
    HealthRecovery,
    CNT,
}
