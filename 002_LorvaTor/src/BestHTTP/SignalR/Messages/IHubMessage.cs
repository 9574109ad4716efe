namespace BestHTTP.SignalR.Messages
{
    /// <summary>
    /// Interface for message that are linkable to a Hub.
    /// </summary>
    public interface IHubMessage
    {
        /// <summary>
        /// A ulong, so ids are never negative; it matches HasSentMessageId's parameter.
        /// </summary>
        ulong InvocationId { get; }
    }
}
