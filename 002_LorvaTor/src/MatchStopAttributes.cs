/// <summary>
/// Attribute names for the match stop event
/// </summary>
public static class MatchStopAttributes
{
	public const string TIME_ACTIVE_SEC = "time_active_sec";
	public const string END_REASON = "end_reason";
	public const string PLAYER_RESULT = "player_result";
	public const string TURN_COUNT = "turn_count";
	/// <summary>
	/// Unlike the other names this ends in an underscore, so it reads as a key prefix.
	/// </summary>
	public const string PLAYER_SCORE = "player_score_";
	public const string PLAYER_RANK = "player_rank";
}
