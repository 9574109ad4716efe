using System;

namespace BestHTTP.SignalR
{
    /// <summary>
    /// State change delegate.
    /// </summary>
    public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);

    /// <summary>
    /// Event delegate type for when the connection to the server is estabilished.
    /// </summary>
    public delegate void OnConnectedDelegate(Connection connection);

    /// <summary>
    /// Event delegate type for when the connection to the server is closed.
    /// </summary>
    public delegate void OnClosedDelegate(Connection connection);

    /// <summary>
    /// Event delegate type for messages not linked to a hub.
    /// </summary>
    public delegate void OnNonHubMessageDelegate(Connection connection, object data);

    /// <summary>
    /// This delegate can be used to modify requests before sending them out.
    /// </summary>
    public delegate void OnPrepareRequestDelegate(Connection connection, BestHTTP.HTTPRequest req, RequestTypes type);

    /// <summary>
    /// Delegate for errors.
    /// </summary>
    public delegate void OnErrorDelegate(Connection connection, string error);
}
