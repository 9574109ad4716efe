/// <summary>
/// Keys for the sign-in flow. The start and stop sets share the connect path and sign-in session id
/// keys. The stop set adds completion, last error and reset-password keys, and account creation
/// adds email opt-in and signup path.
/// </summary>
public static class ConnectNordadexStartAttributes
{
    public const string CONNECT_PATH = "connect_path";
    public const string SIGNIN_SESSION_ID = "signin_session_id";
}

/// <summary>
/// Values written under the connect_path key.
/// </summary>
public static class ConnectPath
{
    public const string ORGANIC = "organic";
    public const string ENTER_ONLINE = "enter_online";
}

public static class ConnectNordadexStopAttributes
{
    public const string IS_SIGNIN_COMPLETE = "is_signin_complete";
    public const string SIGNIN_SESSION_ID = "signin_session_id";
    public const string CONNECT_PATH = "connect_path";
    public const string LAST_ERROR = "last_error";
    public const string RESET_PASSWORD = "reset_password";
}

public static class CreateTorsaNixAccountAttributes
{
    public const string IS_EMAIL_OPT_IN = "is_email_opt_in";
    public const string SIGNUP_PATH = "signup_path";
    public const string SIGNIN_SESSION_ID = "signin_session_id";
}
