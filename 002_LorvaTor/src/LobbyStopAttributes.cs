/// <summary>
/// Attribute names for the lobby stop event
/// </summary>
public static class LobbyStopAttributes
{
	/// <summary>
	/// Same literal as the time_active_sec key in MatchStopAttributes and ShopStopAttributes.
	/// </summary>
	public const string TIME_ACTIVE_SEC = "time_active_sec";
	public const string END_REASON = "end_reason";
}
