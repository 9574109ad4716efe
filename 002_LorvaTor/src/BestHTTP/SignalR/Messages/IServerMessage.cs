/*
 * Contract for a SignalR server message: its MessageTypes kind, and parsing from an untyped data
 * object.
 */
namespace BestHTTP.SignalR.Messages
{
    public interface IServerMessage
    {
        MessageTypes Type { get; }

        void Parse(object data);
    }
}
