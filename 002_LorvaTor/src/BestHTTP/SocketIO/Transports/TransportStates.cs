namespace BestHTTP.SocketIO.Transports
{
    /// <summary>
    /// Paused is 4, after Closed, though its comment places it within Open, so numeric order isn't
    /// lifecycle order.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        /// The transport is connecting.
        /// </summary>
        Connecting,

        /// <summary>
        /// The transport's full connection is opening.
        /// </summary>
        Opening,

        /// <summary>
        /// The transport is fully open.
        /// </summary>
        Open,

        /// <summary>
        /// The transport is closed.
        /// </summary>
        Closed,

        /// <summary>
        /// While in Open state, the client pauses the transport.
        /// </summary>
        Paused
    }
}
