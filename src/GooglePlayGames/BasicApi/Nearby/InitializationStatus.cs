namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Initialization status.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Static structure initialization success
        /// </summary>
        Success,

        /// <summary>
        /// Initialization was not successful. Client API level is higher than the device 
        /// supports, the client should try to update his play services and try again.
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// Initialization was not successful. A problem occurred during initialization,
        ///  notify the user and try again.
        /// </summary>
        InternalError
    };
}
