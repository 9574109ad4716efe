/// <summary>
/// Attribute values for the login error attribute
/// </summary>
public static class LoginNordadexErrors
{
	/// <summary>
	/// Only these two values are defined for the login error attribute.
	/// </summary>
	public const string NO_SERVER_CONNECTION = "no_server_connection";
	public const string WRONG_PASSWORD = "wrong_password";
}
