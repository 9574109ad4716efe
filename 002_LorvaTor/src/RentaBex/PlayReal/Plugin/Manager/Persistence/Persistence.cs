using com.zenmerix;
using com.zenmerix.async;

namespace RentaBex.PlayReal.Plugin.Manager.Persistence
{
	/// <summary>
	/// What the client keeps of its online session: the session, the connected player, and the
	/// game it is in (a lobby game's details or a started game's status report), null when none.
	/// </summary>
	public class Persistence
	{
		public Session Session { get; set; }
		public Player ConnectedPlayer { get; set; }
		public IGameDetails CurrentGameDetails { get; set; }
	}
}
