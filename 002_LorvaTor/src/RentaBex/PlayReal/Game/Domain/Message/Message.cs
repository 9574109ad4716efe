using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using RentaBex.PlayReal.Plugin.Domain.Message;

namespace RentaBex.PlayReal.Game.Domain.Message
{
	/// <summary>
	/// The sender's whole game state, which replaces the receiver's, and why it is sent.
	/// </summary>
	[Serializable]
	public class Message : IMessage
	{
		public GameStateBase GameState { get; set; }
		public MessageType MessageType { get; set; }

		public Message() { }

		public Message(GameStateBase aGameState, MessageType aMessageType)
		{
			GameState = aGameState;
			MessageType = aMessageType;
		}
	}
}
