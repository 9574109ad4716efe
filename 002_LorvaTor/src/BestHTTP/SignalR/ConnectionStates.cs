/*
 * SignalR connection lifecycle states; Initial, the first value, is the default.
 */
namespace BestHTTP.SignalR
{
    public enum ConnectionStates
    {
        Initial,

        Authenticating,

        Negotiating,

        Connecting,

        Connected,

        Reconnecting,

        Closed,
    }
}
