/// <summary>
/// Lists stage types from Normal 0 through RealTimeRaid 13, with CNT equal to 14.
/// </summary>
public enum eStageType
{
    Normal,
    Labyrinth,
    Raid,
    Wanted,
    BattleArena,
    TrialTower,
    GuildRaid,
    Tutorial,
    GuildWar,
    HallOfHeroes,
    EndlessDungeon,
    EventDungeon,
    DefenseDungeon,
    RealTimeRaid,
    CNT,
}
