/// <summary>
/// Attribute names for the push notification event
/// </summary>
public static class PushNotificationAttributes
{
	public const string PUSH_TYPE = "push_type";
	public const string PUSH_OPEN = "push_open";
	public const string TITLE = "title";
	/// <summary>
	/// title_2 is a separate key from title, not an alias.
	/// </summary>
	public const string TITLE_2 = "title_2";
	public const string MESSAGE = "message";
}
