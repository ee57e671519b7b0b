namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface for endpoint discovery listener. Callbacks on this object are called on the UI thread.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Raised when an endpoint is found given service ID of app.
        /// </summary>
        /// <param name="discoveredEndpoint">Discovered endpoint with parameters.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Raised when a found endpoint is lost or has been disconnected.
        /// </summary>
        /// <param name="lostEndpointId">Lost endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
