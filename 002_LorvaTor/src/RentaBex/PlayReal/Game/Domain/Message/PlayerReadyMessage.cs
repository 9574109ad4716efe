using System;
using RentaBex.PlayReal.Plugin.Domain.Message;

namespace RentaBex.PlayReal.Game.Domain.Message
{
	/// <summary>
	/// Tells the other players that this player is ready.
	/// </summary>
	[Serializable]
	public class PlayerReadyMessage : IMessage
	{
		public int PlayerLocalID { get; set; }

		public PlayerReadyMessage() { }

		public PlayerReadyMessage(int aPlayerLocalID)
		{
			PlayerLocalID = aPlayerLocalID;
		}
	}
}
