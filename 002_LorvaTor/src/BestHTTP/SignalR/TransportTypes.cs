namespace BestHTTP.SignalR
{
    /// <summary>
    /// Supported connection types.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        /// WebSocket is 0 and the default; LongPoll is 2.
        /// </summary>
        WebSocket,

        ServerSentEvents,

        LongPoll,
    }
}
