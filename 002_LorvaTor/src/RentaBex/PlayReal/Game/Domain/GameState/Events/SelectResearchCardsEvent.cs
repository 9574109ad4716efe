using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.GameState;

namespace RentaBex.PlayReal.Game.Domain.GameState.Events
{
	/// <summary>
	/// The research cards a player keeps; SelectedCards stays null until the player has chosen. An
	/// event read back (save, relay) starts with none, since an empty list is not written.
	/// </summary>
	[Serializable]
	public class SelectResearchCardsEvent : BaseEvent
	{
		public List<int> SelectedCards { get; set; }

		public SelectResearchCardsEvent() { SelectedCards = new List<int>(); }

		public SelectResearchCardsEvent(int aPlayerLocalID, int aProxyPlayerLocalID) : base(aPlayerLocalID, aProxyPlayerLocalID) { }

		/// <summary>
		/// The card part of a starting choice, with its identity.
		/// </summary>
		public SelectResearchCardsEvent(StartingCardEvent aStartingCardEvent)
		{
			base.Copy(aStartingCardEvent);
			SelectedCards = CopyList(aStartingCardEvent.SelectedCards);
		}

		public override void Copy(IEvent aSource)
		{
			base.Copy(aSource);
			if (aSource is SelectResearchCardsEvent source)
			{
				SelectedCards = CopyList(source.SelectedCards);
			}
		}
	}
}
