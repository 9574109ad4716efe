using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RentaBex.PlayReal.Plugin.Domain.GameState;

namespace RentaBex.PlayReal.Game.Domain.GameState.Events
{
	/// <summary>
	/// One draft turn: the cards offered to the player (AvailableCards) and every card the player
	/// has drafted so far (SelectedCards), to which the agents add this turn's picks.
	/// </summary>
	[Serializable]
	public class DraftCardEvent : BaseEvent
	{
		public HashSet<int> AvailableCards { get; set; } = new HashSet<int>();
		public HashSet<int> SelectedCards { get; set; } = new HashSet<int>();

		/// <summary>
		/// The cards picked this turn: the selected ones still among the offered ones, since the
		/// cards drafted in earlier turns left the offer when those turns were handled.
		/// </summary>
		[JsonIgnore]
		public HashSet<int> TurnSelectedCards
		{
			get { return new HashSet<int>(SelectedCards.Where(AvailableCards.Contains)); }
		}

		public DraftCardEvent() { }

		public DraftCardEvent(int aPlayerLocalID, int aProxyPlayerLocalID) : base(aPlayerLocalID, aProxyPlayerLocalID) { }

		public override void Copy(IEvent aSource)
		{
			base.Copy(aSource);
			if (aSource is DraftCardEvent source)
			{
				AvailableCards = new HashSet<int>(source.AvailableCards);
				SelectedCards = new HashSet<int>(source.SelectedCards);
			}
		}
	}
}
