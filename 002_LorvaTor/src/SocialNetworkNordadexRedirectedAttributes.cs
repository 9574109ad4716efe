/// <summary>
/// Attribute names for the social network redirected event
/// </summary>
public static class SocialNetworkNordadexRedirectedAttributes
{
	/// <summary>
	/// Same literal as SocialNetworkRedirectAttributes; only the event tells them apart.
	/// </summary>
	public const string SOCIAL_NETWORK_NAME = "social_network_name";
}
