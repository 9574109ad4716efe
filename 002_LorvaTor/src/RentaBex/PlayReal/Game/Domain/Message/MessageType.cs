namespace RentaBex.PlayReal.Game.Domain.Message
{
	/// <summary>
	/// Why a Message with the game state is sent. The sender names the two kinds by the turn that
	/// ended, the receiver by the move; both names stand for the same values.
	/// </summary>
	public enum MessageType
	{
		None,
		Message_EndPlayerTurn,
		Message_EndOngoingGameTurn,
		MoveEnded = Message_EndPlayerTurn,
		EndAi = Message_EndOngoingGameTurn,
	}
}
