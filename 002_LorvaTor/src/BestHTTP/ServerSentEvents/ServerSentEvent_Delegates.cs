namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Distinct from SignalR's OnErrorDelegate of the same name; the namespaces keep them apart.
    /// </summary>
    public delegate void OnErrorDelegate(EventSource eventSource, string error);

    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);

    /// <summary>
    /// Returns a bool, unlike the other EventSource delegates here.
    /// </summary>
    public delegate bool OnRetryDelegate(EventSource eventSource);

    /// <summary>
    /// General message event delegates. It's called for messages without an explicit event name.
    /// </summary>
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Message event delegate. It's called for messages with an explicit "event:" annotation.
    /// </summary>
    public delegate void OnEventDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Takes only the EventSource, with no message or state.
    /// </summary>
    public delegate void OnGeneralEventDelegate(EventSource eventSource);
}
