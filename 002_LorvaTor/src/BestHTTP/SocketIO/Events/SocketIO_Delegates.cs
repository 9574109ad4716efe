using System;

namespace BestHTTP.SocketIO.Events
{  
    /// <summary>
    /// Delegate for event handlers.
    /// </summary>
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);

    /// <summary>
    /// Delegate for acknowledgement callback.
    /// </summary>
    public delegate void SocketIOAckCallback(Socket socket, Packet packet, params object[] args);
}
