using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// Interface for a hub linked to a connection.
    /// </summary>
    public interface IHub
    {
        Connection Connection { get; set; }

        /// <summary>
        /// Call reports its outcome as a bool.
        /// </summary>
        bool Call(ClientMessage msg);

        /// <summary>
        /// Takes a ulong, the same type as IHubMessage.InvocationId.
        /// </summary>
        bool HasSentMessageId(ulong id);

        void Close();

        void OnMethod(MethodCallMessage msg);

        void OnMessage(IServerMessage msg);
    }
}
