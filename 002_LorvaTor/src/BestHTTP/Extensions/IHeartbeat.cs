using System;

namespace BestHTTP.Extensions
{
    /// <summary>
    /// An interface to add custom hearbeat updates to Best HTTP.
    /// </summary>
    public interface IHeartbeat
    {
        /// <summary>
        /// This function will be called every frame and given the delta time since the last call.
        /// </summary>
        void OnHeartbeatUpdate(TimeSpan dif);
    }
}
