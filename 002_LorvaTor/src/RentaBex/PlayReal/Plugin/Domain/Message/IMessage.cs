namespace RentaBex.PlayReal.Plugin.Domain.Message
{
	/// <summary>
	/// Data one player's game sends to the others through the game server.
	/// </summary>
	public interface IMessage
	{
	}
}
