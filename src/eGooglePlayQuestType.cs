/// <summary>
/// Lists ten quest types valued 0 to 9, where each _2 member is one higher than its base, and the
/// count member equals 10.
/// </summary>
public enum eGooglePlayQuestType
{
    eGPT_Quest_EndlessDungeon = 0,
    eGPT_Quest_EndlessDungeon_2,

    eGPT_Quest_HeroSummon = 2,

    eGPT_Quest_HeroSummon_2 = 3,

    eGPT_Quest_ArenaChallenge = 4,

    eGPT_Quest_ArenaChallenge_2 = 5,

    eGPT_Quest_WantedChallenge = 6,

    eGPT_Quest_WantedChallenge_2 = 7,

    eGPT_Quest_RaidChallenge = 8,

    eGPT_Quest_RaidChallenge_2 = 9,

    GOOGLEPLAY_QUEST_TYPE_CNT,
}
