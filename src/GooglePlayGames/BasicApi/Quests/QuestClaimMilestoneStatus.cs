namespace GooglePlayGames.BasicApi.Quests
{
    /// Result codes for finish claiming milestone.
    public enum QuestClaimMilestoneStatus
    {
        /// <summary>
        /// The milestone was claimed successfully.
        /// </summary>
        Success = 0x0,

        /// <summary>
        /// The request was incorrectly formatted.
        /// </summary>
        BadInput = 0x1,

        /// <summary>
        /// An error within the SDK process.
        /// </summary>
        InternalError = 0x2,

        /// <summary>
        /// The player is not authorized to use Quests.
        /// </summary>
        NotAuthorized = 0x3,

        /// <summary>
        /// The request timed out.
        /// </summary>
        Timeout = 0x4,

        /// <summary>
        /// The milestone has already been claimed at the server.
        /// </summary>
        MilestoneAlreadyClaimed = 0x5,

        /// <summary>
        /// There was an error when try to claim a milestone and the milestone wasn't claimed.
        /// </summary>
        MilestoneClaimFailed = 0x6,
    }
}
