/// <summary>
/// Lists time flags from Store 0 to ConnectReward 6, with CNT equal to 7.
/// </summary>
public enum eTimeFlag
{
    Store,
    GoldTree,
    Hero,
    EndlessReward,
    RaidReward,
    Gift,
    ConnectReward,
    CNT,
}
