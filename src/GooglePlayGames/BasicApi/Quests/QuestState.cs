/*
 * Quest states numbered 1 through 6; a zero value names no state.
 */
namespace GooglePlayGames.BasicApi.Quests
{
    /// States of a quest.
    public enum QuestState
    {
        Upcoming = 0x1,
        Open = 0x2,
        Accepted = 0x3,
        Completed = 0x4,
        Expired = 0x5,
        Failed = 0x6,
    }
}
