namespace RentaBex.PlayReal.Plugin.Domain.GameState
{
	/// <summary>
	/// One entry of the game's event log: who made it (PlayerLocalID), on whose device it was made
	/// (ProxyPlayerLocalID) and when (Time). The history finds an event again by these three.
	/// </summary>
	public interface IEvent
	{
		int PlayerLocalID { get; set; }
		int ProxyPlayerLocalID { get; set; }
		long Time { get; set; }

		/// <summary>
		/// A deep copy, same identity (player, proxy, time), sharing nothing with this event.
		/// </summary>
		IEvent CreateCopy();

		/// <summary>
		/// Takes the content of aSource into this event.
		/// </summary>
		void Copy(IEvent aSource);
	}
}
