/// <summary>
/// Lists stage leave reasons from Default 0 to DefenseDungeon 12, with CNT equal to 13.
/// </summary>
public enum eStageLeaveType
{
    Default,
    EnterNextStage,
    ReEntry,
    MeetRandBoss,
    ToLobby,
    ToWorld,
    BattleList,
    Option_ToWorld,
    BattleArena,
    RaidInfo,
    GuildWar,
    GuildRaid,
    DefenseDungeon,
    CNT,
}
