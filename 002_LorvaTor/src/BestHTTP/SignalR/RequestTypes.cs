namespace BestHTTP.SignalR
{
    /// <summary>
    /// Different requests made by the plugin.
    /// </summary>
    public enum RequestTypes
    {
        /// <summary>
        /// The plugin reach out to the server to get the handshake data - to see if everything is ok.
        /// </summary>
        Negotiate,

        /// <summary>
        /// One way of trying to decide which transport to use is to send a Connect with a given technique to the server, and if it succeeds, use that transport.
        /// </summary>
        Connect,

        /// <summary>
        /// Starts a connection.
        /// </summary>
        Start,

        /// <summary>
        /// Long polling needs a polling request containing the id of the last message received.
        /// </summary>
        Poll,

        /// <summary>
        /// Send request.
        /// </summary>
        Send,

        /// <summary>
        /// Values continue in order: Reconnect is 5, Abort 6, Ping 7. OnPrepareRequestDelegate
        /// passes one of these to name the request being prepared.
        /// </summary>
        Reconnect,

        Abort,

        Ping
    }
}
