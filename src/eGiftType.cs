/// <summary>
/// Names 26 gift sources, StoreGift 0 to PerfectClear 25, with CNT equal to 26. Values are
/// implicit, so inserting a member renumbers every later one.
/// </summary>
public enum eGiftType
{
    StoreGift,
    Attendance,
    GMTool,
    HCoin,
    Event,
    Friend,
    RaidReward,
    KingdomWarReward,
    BattleArenaReward,
    BattleArenaDaily,
    Dummy_ArenaDaily,
    Period,
    Package,
    Oz_Wiz,
    NewAttendance,
    ComeBackAttendance,
    Subscrible,
    ConnectReward,
    Quest,
    GuildRaid,
    BattleRoom,
    PremiumPeriod,
    Vip,
    Mission,
    EventAttendance,
    PerfectClear,
    CNT,
}
