namespace BestHTTP.SocketIO
{
    /// <summary>
    /// Abnormal errors
    /// </summary>
    public enum SocketIOErrors
    {
        /// <summary>
        /// Unknown transport
        /// </summary>
        UnknownTransport,

        /// <summary>
        /// Unknown sid. The specified session id is invalid
        /// </summary>
        UnknownSid,

        /// <summary>
        /// Bad handshake method
        /// </summary>
        BadHandshakeMethod,

        /// <summary>
        /// Bad request. The request not corresponding to the Socket.IO specification (it can be a middleware error)
        /// </summary>
        BadRequest,

        /// <summary>
        /// Internal error (Server-side processing exceptions or missing dependencies)
        /// </summary>
        Internal,

        /// <summary>
        /// Error from User Code
        /// </summary>
        User,

        /// <summary>
        /// Error from Plugin itself
        /// </summary>
        /// <see cref="SocketIOError.Code"/>
        Custom
    }
}
