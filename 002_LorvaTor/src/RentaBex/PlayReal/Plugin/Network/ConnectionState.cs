namespace RentaBex.PlayReal.Plugin.Network
{
    /// <summary>
    /// Connection state values.
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// Default value when the connection hasn't been initialized.
        /// </summary>
        NotInitialized = -2,
        /// <summary>
        /// Error state when the application can't connect to the server.
        /// </summary>
        CantConnect = -1,
        /// <summary>
        /// The client is not connected to the server.
        /// </summary>
        NotConnected = 0,
        /// <summary>
        /// Value defined when the client is starting his connection to the server.
        /// </summary>
        WaitingConnection = 1,
        /// <summary>
        /// The client is connected to the server.
        /// </summary>
        Connected = 2,
        /// <summary>
        /// Waiting login response from server.
        /// </summary>
        WaitingAuthentication = 3,
        /// <summary>
        /// The client is authenticated.
        /// </summary>
        Authenticated = 4,
        /// <summary>
        /// The session is open: the server takes lobby, game and friend requests.
        /// </summary>
        Online = 5
    };
}
