/*
 * Carries a turn change as a serializable event: on top of the base event it stores the previous
 * player's local ID, and Copy takes that ID only from another PlayerChange, leaving it unchanged
 * for any other event type.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;

namespace RentaBex.PlayReal.Game.Domain.GameState.Events
{
	/// <summary>
	/// The turn passes to PlayerLocalID from LastPlayingPlayerLocalID (-1 until known).
	/// </summary>
	[Serializable]
	public class PlayerChange : BaseEvent
	{
		public int LastPlayingPlayerLocalID { get; set; } = -1;

		public PlayerChange() { }

		public PlayerChange(int aPlayerLocalID, int aProxyPlayerLocalID) : base(aPlayerLocalID, aProxyPlayerLocalID) { }

		public override void Copy(IEvent aSource)
		{
			base.Copy(aSource);
			if (aSource is PlayerChange source)
			{
				LastPlayingPlayerLocalID = source.LastPlayingPlayerLocalID;
			}
		}
	}
}
