namespace BestHTTP.SignalR.Transports
{
    /// <summary>
    /// An internal state in the Transport changed. Not when the transport starts or closed!
    /// </summary>
    public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}
