using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.GameState;

namespace RentaBex.PlayReal.Game.Domain.GameState.Events
{
	/// <summary>
	/// The research cards a player keeps; SelectedCards stays null until the player has chosen.
	/// </summary>
	[Serializable]
	public class SelectResearchCardsEvent : BaseEvent
	{
		public List<int> SelectedCards { get; set; }

		public SelectResearchCardsEvent() { }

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
