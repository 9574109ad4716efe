/// <summary>
/// String keys for the header attributes: event type, app boot and session ids, backend, UA and
/// push platform and user id pairs plus the UA channel, first-party user id and platform, client
/// timezone and local time, environment, session and lifetime times, screen resolution, connection
/// type, SDK version, test group, karma, owned DLC, rating and build number.
/// </summary>
public static class HeaderAttributes
{
    public const string EVENT_TYPE = "event_type";
    
    /// <summary>
    /// APP_BOOT_SESSION_ID and SESSION_ID are separate keys with different text.
    /// </summary>
    public const string APP_BOOT_SESSION_ID = "app_boot_session_id";

    public const string BACKEND_PLATFORM = "backend_platform";

    public const string BACKEND_USER_ID = "backend_user_id";

    public const string UA_PLATFORM = "ua_platform";

    public const string UA_USER_ID = "ua_user_id";
    
    public const string UA_CHANNEL = "ua_channel";

    public const string PUSH_PLATFORM = "push_platform";

    public const string PUSH_USER_ID = "push_user_id";
    
    public const string USER_ID_FIRST_PARTY = "user_id_first_party";

    public const string TIMEZONE_CLIENT = "timezone_client";

    public const string CLIENT_LOCAL_TIME = "client_local_time";

    public const string FIRST_PARTY = "first_party";

    public const string ENVIRONMENT = "environment";

    /// <summary>
    /// TIME_SESSION and TIME_LTD each have a _gameplay twin, giving four distinct time keys.
    /// </summary>
    public const string TIME_SESSION = "time_session";

    public const string TIME_SESSION_GAMEPLAY = "time_session_gameplay";

    public const string TIME_LTD = "time_ltd";

    public const string TIME_LTD_GAMEPLAY = "time_ltd_gameplay";

    public const string SCREEN_RESOLUTION = "screen_resolution";

    public const string CONNECTION_TYPE = "connection_type";

    public const string UNITY_SDK_VERSION = "unity_sdk_version";

    public const string AB_TEST_GROUP = "ab_test_group";

    public const string KARMA = "karma";
    
    public const string DLC_OWNED = "dlc_owned";

    public const string ELO_RATING = "elo_rating";

    public const string VERSION_BUILD_NUMBER = "version_build_number";
    
    public const string SESSION_ID = "session_id";
}
