using RentaBex.PlayReal.Plugin.Manager.Persistence;
using RentaBex.PlayReal.Plugin.Network;

namespace RentaBex.PlayReal.Plugin.Logic
{
    /// <summary>
    /// Base interface for Logic.
    /// </summary>
    public interface ILogic
    {
        /// <summary>
        /// Gets or sets the server connection.
        /// </summary>
        /// <value>The server connection.</value>
        ServerConnection ServerConnection { get; set; }

        /// <summary>
        /// Gets or sets the persistence.
        /// </summary>
        /// <value>The persistence.</value>
        Persistence Persistence { get; set; }
    }
}
