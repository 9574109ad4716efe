/// <summary>
/// String keys for match attributes: session ids, mode and map, activated DLC, human and AI player
/// counts, play order, clock, difficulty, faction, corporate era, and flags for online, tutorial,
/// asynchronous, private, ranked and draft play.
/// </summary>
public static class CommonMatchAttributes
{
    public const string MATCH_SESSION_ID = "match_session_id";
    /// <summary>
    /// Same text as the lobby key in CommonLobbyAttributes and CommonTableAttributes, so all three
    /// classes write the lobby id under one key.
    /// </summary>
    public const string LOBBY_SESSION_ID = "lobby_session_id";
    public const string MODE = "mode";
    public const string MAP_ID = "map_id";
    public const string ACTIVATED_DLC = "activated_dlc";
    public const string PLAYER_COUNT_HUMAN = "player_count_human";
    public const string PLAYER_COUNT_AI = "player_count_ai";
    public const string PLAYER_PLAYORDER = "player_playorder";
    /// <summary>
    /// Same text as AppBootAttributes.LAUNCH_METHOD and CommonTableAttributes.LAUNCH_METHOD.
    /// </summary>
    public const string LAUNCH_METHOD = "launch_method";
    public const string PLAYER_CLOCK_SEC = "player_clock_sec";
    public const string DIFFICULTY = "difficulty";
    public const string IS_ONLINE = "is_online";
    public const string IS_TUTORIAL = "is_tutorial";
    public const string IS_ASYNCHRONOUS = "is_asynchronous";
    public const string IS_PRIVATE = "is_private";
    public const string IS_RANKED = "is_ranked";
    public const string PLAYER_FACTION = "player_faction";
    public const string CORPORATE_ERA_ACTIVATED = "corporate_era_activated";
    public const string IS_DRAFT_MODE = "is_draft_mode";
}
