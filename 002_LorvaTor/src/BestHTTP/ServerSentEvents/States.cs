/*
 * Lifecycle states of a server-sent events source; Initial is the zero default.
 */
namespace BestHTTP.ServerSentEvents
{
    public enum States
    {
        Initial,

        Connecting,

        Open,

        Retrying,

        Closing,

        Closed
    }
}
