using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;

namespace RentaBex.PlayReal.Game.Domain.GameState.Events
{
	/// <summary>
	/// The corporation a player starts with (an ECorporationType as int); -1 until chosen.
	/// </summary>
	[Serializable]
	public class StartingCorporationEvent : BaseEvent
	{
		public int Corporation { get; set; } = -1;

		public StartingCorporationEvent() { }

		public StartingCorporationEvent(int aPlayerLocalID, int aProxyPlayerLocalID) : base(aPlayerLocalID, aProxyPlayerLocalID) { }

		/// <summary>
		/// The corporation part of a starting choice, with its identity.
		/// </summary>
		public StartingCorporationEvent(StartingCardEvent aStartingCardEvent)
		{
			base.Copy(aStartingCardEvent);
			Corporation = aStartingCardEvent.Corporation;
		}

		public override void Copy(IEvent aSource)
		{
			base.Copy(aSource);
			if (aSource is StartingCorporationEvent source)
			{
				Corporation = source.Corporation;
			}
		}
	}
}
