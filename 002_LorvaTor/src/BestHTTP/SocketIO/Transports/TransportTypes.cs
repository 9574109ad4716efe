/*
 * Socket.IO transport kinds; Polling is the first value, so it is the default.
 */
namespace BestHTTP.SocketIO.Transports
{
    public enum TransportTypes
    {
        Polling,

        WebSocket
    }
}
