/// <summary>
/// String keys for lobby attributes: the lobby session id, plus four online counts covering
/// available players, total players, open tables and ongoing matches.
/// </summary>
public static class CommonLobbyAttributes
{
    public const string LOBBY_SESSION_ID = "lobby_session_id";
    public const string ONLINE_PLAYER_COUNT_AVAILABLE = "online_player_count_available";
    public const string ONLINE_PLAYER_COUNT_TOTAL = "online_player_count_total";
    public const string ONLINE_OPEN_TABLE_COUNT = "online_open_table_count";
    public const string ONLINE_ONGOING_MATCH_COUNT = "online_ongoing_match_count";
}
