/*
 * Result codes where Success is zero and every nonzero value names a distinct failure reason.
 */
namespace GooglePlayGames.BasicApi.Quests
{
    /// Result codes for loaded Quests.
    public enum QuestAcceptStatus
    {
        Success = 0x0,
        BadInput = 0x1,
        InternalError = 0x2,
        NotAuthorized = 0x3,
        Timeout = 0x4,
        QuestNoLongerAvailable = 0x5,
        QuestNotStarted = 0x6,
    }
}
