namespace BestHTTP.SignalR
{
    /// <summary>
    /// Backed by byte; Protocol_2_0 is 0 and the default, though marked unsupported.
    /// </summary>
    public enum ProtocolVersions : byte
    {
        /// <summary>
        /// Legacy, pre-release version, not supported
        /// </summary>
        Protocol_2_0,

        /// <summary>
        /// Release version after 2.0.0-alpha1
        /// </summary>
        Protocol_2_1,

        /// <summary>
        /// Last SignalR release, after 2.0.0.
        /// </summary>
        Protocol_2_2
    }
}
