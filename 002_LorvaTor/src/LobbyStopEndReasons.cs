/// <summary>
/// Attribute values for the lobby stop end reason attribute
/// </summary>
public static class LobbyStopEndReasons
{
	/// <summary>
	/// quit and network_error share their literals with MatchEndReasons.
	/// </summary>
	public const string MATCH_START = "match_start";
	public const string MATCH_START_EARLY = "match_start_early";
	public const string QUIT = "quit";
	public const string NETWORK_ERROR = "network_error";
}
