namespace TorsaNix.Web
{
	/// <summary>
	/// A failed web call: the HTTP status (0 when no answer came) and the error's name, such as
	/// "no_response" when the service could not be reached.
	/// </summary>
	public class WebError
	{
		public int status;
		public string error = string.Empty;

		public override string ToString()
		{
			return status + " " + error;
		}
	}
}
