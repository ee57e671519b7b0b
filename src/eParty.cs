/// <summary>
/// Lists party kinds from Normal 0 to Labyrinth 5, with CNT equal to 6.
/// </summary>
public enum eParty
{
    Normal = 0,
    EndlessDungeon,
    BattleArena,
    GuildWar,
    Raid,
    Labyrinth,
    CNT,
}
