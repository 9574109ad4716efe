// Stand-in of the online services: the accounts' REST service (sign-in and the signed-in account).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Servers
{
	/// <summary>
	/// The REST service at http://127.0.0.1:port/: POST oauth/token (password grant) gives a token
	/// for a known account, GET users/me answers the account of a bearer token. Anything else is
	/// not found.
	/// </summary>
	public class AccountServer
	{
		#region Fields

		private readonly Accounts m_Accounts;
		private readonly HttpListener m_Listener = new HttpListener();

		#endregion

		public AccountServer(Accounts aAccounts, int aPort)
		{
			m_Accounts = aAccounts;
			m_Listener.Prefixes.Add("http://127.0.0.1:" + aPort + "/");
		}

		public void Start()
		{
			m_Listener.Start();
			Thread lThread = new Thread(Serve) { IsBackground = true, Name = "AccountServer" };
			lThread.Start();
		}

		public void Stop()
		{
			m_Listener.Close();
		}

		private void Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext lContext;
				try
				{
					lContext = m_Listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(lContext);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("AccountServer: " + e.Message);
				}
				lContext.Response.Close();
			}
		}

		private void Answer(HttpListenerContext aContext)
		{
			HttpListenerRequest lRequest = aContext.Request;
			string lPath = lRequest.Url.AbsolutePath.Trim('/');
			if (lRequest.HttpMethod == "POST" && lPath == "oauth/token")
			{
				string lBody = new StreamReader(lRequest.InputStream, Encoding.UTF8).ReadToEnd();
				Account lAccount;
				string lToken = m_Accounts.SignIn(FormValue(lBody, "username"), FormValue(lBody, "password"), out lAccount);
				if (lToken == null)
				{
					Reply(aContext, 401, new { error = "invalid_grant", error_description = "Bad login/password combination" });
					return;
				}
				Reply(aContext, 200, new { access_token = lToken, token_type = "bearer", user_id = lAccount.UserId });
			}
			else if (lRequest.HttpMethod == "GET" && lPath == "users/me")
			{
				string lAuthorization = lRequest.Headers["Authorization"] ?? string.Empty;
				Account lAccount = m_Accounts.ByToken(lAuthorization.StartsWith("Bearer ") ? lAuthorization.Substring(7) : null);
				if (lAccount == null)
				{
					Reply(aContext, 401, new { error = "invalid_token" });
					return;
				}
				Reply(aContext, 200, new { lAccount.UserId, lAccount.LoginName, lAccount.Avatar });
			}
			else
			{
				Reply(aContext, 404, new { error = "not_found" });
			}
		}

		/// <summary>
		/// A value of a form-encoded body, or null.
		/// </summary>
		private static string FormValue(string aBody, string aName)
		{
			foreach (string lPair in aBody.Split('&'))
			{
				int lEquals = lPair.IndexOf('=');
				if (lEquals > 0 && lPair.Substring(0, lEquals) == aName)
				{
					return Uri.UnescapeDataString(lPair.Substring(lEquals + 1).Replace('+', ' '));
				}
			}
			return null;
		}

		private static void Reply(HttpListenerContext aContext, int aStatus, object aBody)
		{
			byte[] lBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(aBody));
			aContext.Response.StatusCode = aStatus;
			aContext.Response.ContentType = "application/json";
			aContext.Response.OutputStream.Write(lBytes, 0, lBytes.Length);
		}
	}
}
