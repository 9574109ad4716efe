using System;
using System.Collections.Generic;

namespace RentaBex.PlayReal.Plugin.Domain.GameState
{
	/// <summary>
	/// The state a game shares over the network and in saves: its event log and the players to
	/// play next, the first one being the current player.
	/// </summary>
	[Serializable]
	public class GameStateBase
	{
		public List<IEvent> Events { get; set; } = new List<IEvent>();
		public List<int> NextPlayers { get; set; } = new List<int>();
	}
}
