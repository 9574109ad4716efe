/// <summary>
/// Attribute values for the social network name attribute
/// </summary>
public static class SocialNetworks
{
	/// <summary>
	/// Lowercase values for the social_network_name attribute of both redirect events.
	/// </summary>
	public const string FACEBOOK = "facebook";
	public const string TWITTER = "twitter";
	public const string INSTAGRAM = "instagram";
	public const string YOUTUBE = "youtube";
}
