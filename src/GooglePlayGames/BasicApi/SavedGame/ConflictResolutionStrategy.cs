namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Conflict resolution strategy policies for resolving conflicting save games.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Use the results that had the longest playtime recorded.
        /// </summary>
        UseLongestPlaytime,

        /// <summary>
        /// Use the game played on the server.
        /// </summary>
        UseOriginal,

        /// <summary>
        /// Use local changes; throw away the server changes.
        /// </summary>
        UseUnmerged
    }
}
