/// <summary>
/// Attribute names for the table stop event
/// </summary>
public static class TableStopAttributes
{
	/// <summary>
	/// Same two keys as LobbyStopAttributes, declared in the opposite order.
	/// </summary>
	public const string END_REASON = "end_reason";
	public const string TIME_ACTIVE_SEC = "time_active_sec";
}
