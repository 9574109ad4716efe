namespace BestHTTP.SignalR
{
    /// <summary>
    /// Type of the messages.
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        /// No message.
        /// </summary>
        KeepAlive,

        /// <summary>
        /// Resulted by a server or client call.
        /// </summary>
        Data,

        /// <summary>
        /// Will be not generated.
        /// </summary>
        Multiple,

        /// <summary>
        /// Result of a connection start.
        /// </summary>
        Result,

        /// <summary>
        /// Error message.
        /// </summary>
        Failure,

        /// <summary>
        /// Call a method on the server.
        /// </summary>
        MethodCall,

        /// <summary>
        /// Progress messages to hub calls.
        /// </summary>
        Progress,
    }
}
