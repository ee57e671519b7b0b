namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Receives messages and disconnects on a live connection; finding endpoints goes through
    /// IDiscoveryListener. Message data arrives as raw bytes.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when a remote endpoint sends a message.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">The data as bytes.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> is reliable message.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Raised when a remote endpoint disconnects from the connection.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint id.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
