/// <summary>
/// Lists quest states Play 0, Reward 1 and Clear 2, with CNT equal to 3.
/// </summary>
public enum eQuestState
{

    Play = 0,
    Reward,
    Clear,
    CNT,
}
