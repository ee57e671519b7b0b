/*
 * Milestone states start at 1, so a zero value matches no member.
 */
namespace GooglePlayGames.BasicApi.Quests
{
    /// State of a milestone.
    public enum MilestoneState
    {
        NotStarted = 0x1,
        NotCompleted = 0x2,
        CompletedNotClaimed = 0x3,
        Claimed = 0x4,
    }
}
