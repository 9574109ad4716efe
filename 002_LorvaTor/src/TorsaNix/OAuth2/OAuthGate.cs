using System;
using Newtonsoft.Json.Linq;
using RentaBex.Common.Plugin.Domain.Data;
using TorsaNix.Web;

namespace TorsaNix.OAuth2
{
	/// <summary>
	/// Holds the sign-in (the access token of the account services) and lets calls that need it
	/// wait for it. A call made while signed out goes to the SSO handler, inside the call's
	/// Execute: the handler receives an authenticate delegate (login, password, done), the
	/// continuation that runs the call and an abort. Authenticating completes later, on the main
	/// thread, with null or the OAuthError.
	/// </summary>
	public class OAuthGate
	{
		#region Fields

		private readonly NetworkParameters m_Parameters;
		private Action<Action<string, string, Action<OAuthError>>, Action, Action> m_SSOHandler;

		#endregion

		public OAuthGate(NetworkParameters aParameters)
		{
			m_Parameters = aParameters;
		}

		/// <summary>The sign-in token, null while signed out.</summary>
		public string AccessToken { get; private set; }

		/// <summary>The signed-in account's id, as the token service gave it (0 if not).</summary>
		public int UserId { get; private set; }

		/// <summary>
		/// Sets who is asked for credentials when a call needs the sign-in.
		/// </summary>
		public void SetSSOHandler(Action<Action<string, string, Action<OAuthError>>, Action, Action> aHandler)
		{
			m_SSOHandler = aHandler;
		}

		public void LogOut()
		{
			AccessToken = null;
			UserId = 0;
		}

		/// <summary>
		/// Runs aCall at once when signed in; otherwise hands the SSO handler the authenticate
		/// delegate, aCall to run once signed in, and aAbort. With no handler the call is aborted.
		/// </summary>
		public void Authorize(Action aCall, Action aAbort)
		{
			if (AccessToken != null)
			{
				aCall();
			}
			else if (m_SSOHandler != null)
			{
				m_SSOHandler(Authenticate, aCall, aAbort);
			}
			else
			{
				aAbort();
			}
		}

		/// <summary>
		/// Asks the token service for a token (password grant); aDone gets null on success.
		/// </summary>
		private void Authenticate(string aLogin, string aPassword, Action<OAuthError> aDone)
		{
			string lBody = "grant_type=password&username=" + Uri.EscapeDataString(aLogin ?? string.Empty)
				+ "&password=" + Uri.EscapeDataString(aPassword ?? string.Empty);
			WebCall.Send("POST", m_Parameters.RestBaseUrl + "oauth/token", lBody, "application/x-www-form-urlencoded", null, aRequest =>
			{
				OAuthError lError = WebCall.ErrorOf<OAuthError>(aRequest);
				if (lError == null)
				{
					try
					{
						JObject lToken = JObject.Parse(aRequest.downloadHandler.text);
						AccessToken = (string)lToken["access_token"];
						UserId = (int?)lToken["user_id"] ?? 0;
					}
					catch (Exception e)
					{
						lError = new OAuthError { status = (int)aRequest.responseCode, error = "invalid_response", error_description = e.Message };
					}
				}
				aDone(lError);
			});
		}
	}
}
