/// <summary>
/// Attribute names for the social network redirect event
/// </summary>
public static class SocialNetworkRedirectAttributes
{
	/// <summary>
	/// Takes one of the SocialNetworks values, such as facebook.
	/// </summary>
	public const string SOCIAL_NETWORK_NAME = "social_network_name";
}
