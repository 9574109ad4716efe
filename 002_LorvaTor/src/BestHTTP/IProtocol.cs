/*
 * Contract for a protocol object that exposes IsClosed and a HandleEvents step.
 */
namespace BestHTTP
{
    public interface IProtocol
    {
        bool IsClosed { get; }
        void HandleEvents();
    }
}
