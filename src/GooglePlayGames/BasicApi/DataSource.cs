namespace GooglePlayGames.BasicApi
{
    /// Specifies whether to use the cache or not when calling Load* methods
    public enum DataSource
    {
        /// Reads from the local cache if possible, otherwise from the network
        ReadCacheOrNetwork,

        /// Always reads from the network
        ReadNetworkOnly
    }
}
