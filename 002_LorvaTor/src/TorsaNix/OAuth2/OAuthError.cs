namespace TorsaNix.OAuth2
{
	/// <summary>
	/// A refused or failed sign-in (status 401 for a bad login and password), with the service's
	/// description.
	/// </summary>
	public class OAuthError : TorsaNix.Web.WebError
	{
		public string error_description = string.Empty;
	}
}
