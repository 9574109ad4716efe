namespace RentaBex.PlayReal.Game.Domain.Message
{
	/// <summary>
	/// Why a Message with the game state is sent.
	/// </summary>
	public enum MessageType
	{
		None,
		Message_EndPlayerTurn,
		Message_EndOngoingGameTurn,
		EndAi,
		MoveEnded,
	}
}
