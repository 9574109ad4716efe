/// <summary>
/// String keys for table attributes. Most repeat the text of the match keys; player_count_slots is
/// defined by no other class here and is kept apart from the human and AI counts.
/// </summary>
public static class CommonTableAttributes
{
    public const string LOBBY_SESSION_ID = "lobby_session_id";
    public const string MATCH_SESSION_ID = "match_session_id";
    public const string LAUNCH_METHOD = "launch_method";
    public const string PLAYER_COUNT_SLOTS = "player_count_slots";
    public const string PLAYER_COUNT_HUMAN = "player_count_human";
    public const string PLAYER_COUNT_AI = "player_count_ai";
    public const string PLAYER_CLOCK_SEC = "player_clock_sec";
    public const string IS_ASYNCHRONOUS = "is_asynchronous";
    public const string IS_PRIVATE = "is_private";
    public const string IS_RANKED = "is_ranked";
}
