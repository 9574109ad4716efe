namespace RentaBex.Common.Plugin.Domain
{
	/// <summary>
	/// A failed REST call as the account services describe it: a code (such as "API006") and a
	/// text. The endpoints report every failed call as one, so a caller may read these after
	/// ruling out the network and server failures.
	/// </summary>
	public class ApiResponseError : TorsaNix.Web.WebError
	{
		public string error_code = string.Empty;
		public string error_description = string.Empty;
	}
}
