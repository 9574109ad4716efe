using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.GameState;

namespace RentaBex.PlayReal.Game.Domain.GameState.Events
{
	/// <summary>
	/// A player's starting choice: the research cards kept (null until chosen) and the corporation
	/// (-1 until chosen). Both are asked for as their own events and merged in by Copy. An event
	/// read back (save, relay) starts with no cards, since an empty list is not written.
	/// </summary>
	[Serializable]
	public class StartingCardEvent : BaseEvent
	{
		public List<int> SelectedCards { get; set; }
		public int Corporation { get; set; } = -1;

		public StartingCardEvent() { SelectedCards = new List<int>(); }

		public StartingCardEvent(int aPlayerLocalID, int aProxyPlayerLocalID) : base(aPlayerLocalID, aProxyPlayerLocalID) { }

		/// <summary>
		/// A StartingCardEvent source is taken whole. A SelectResearchCardsEvent or a
		/// StartingCorporationEvent gives only its part; this event keeps its identity and the
		/// other part, so the two answers add up.
		/// </summary>
		public override void Copy(IEvent aSource)
		{
			if (aSource is SelectResearchCardsEvent research)
			{
				SelectedCards = CopyList(research.SelectedCards);
			}
			else if (aSource is StartingCorporationEvent corporation)
			{
				Corporation = corporation.Corporation;
			}
			else
			{
				base.Copy(aSource);
				if (aSource is StartingCardEvent source)
				{
					SelectedCards = CopyList(source.SelectedCards);
					Corporation = source.Corporation;
				}
			}
		}
	}
}
