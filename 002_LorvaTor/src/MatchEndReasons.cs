/// <summary>
/// Attribute values for the match end reason attribute
/// </summary>
public static class MatchEndReasons
{
	/// <summary>
	/// quit and network_error match LobbyStopEndReasons, so only the event tells them apart.
	/// </summary>
	public const string GAME_OVER = "game_over";
	public const string QUIT = "quit";
	public const string RESTART = "restart";
	public const string NETWORK_ERROR = "network_error";
	public const string MATCH_COMPLETED = "match_completed";
	public const string RESIGN = "resign";
}
