// Stand-in of the online services: the accounts' REST service (sign-in, accounts, ranks, awards,
// game data slots, the online version and the connectivity ping).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Servers
{
	/// <summary>
	/// The REST service at http://127.0.0.1:port/: POST oauth/token (password grant) gives a token
	/// for a known account; POST users signs up, GET users?email= finds accounts, POST
	/// users/{id}/password-reset mails a new password; with a bearer token, GET users/me and
	/// users/{id}, the awards (GET users/{id}/awards, POST users/me/awards) and the game data slots
	/// (GET/PUT users/me/game-data/{slot}); GET ranks/{game}/users/{id} and a page of ranks/{game};
	/// GET game-data/OnlineVersion.json, ping, and avatars/{image} from the avatars folder beside the
	/// state file. Anything else is not found.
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
			string lMethod = lRequest.HttpMethod;
			string[] lPath = lRequest.Url.AbsolutePath.Trim('/').Split('/');
			string lBody = new StreamReader(lRequest.InputStream, Encoding.UTF8).ReadToEnd();
			string lAuthorization = lRequest.Headers["Authorization"] ?? string.Empty;
			Account lSignedIn = m_Accounts.ByToken(lAuthorization.StartsWith("Bearer ") ? lAuthorization.Substring(7) : null);
			int lId;
			if (lMethod == "POST" && Is(lPath, "oauth", "token"))
			{
				Account lAccount;
				string lToken = m_Accounts.SignIn(FormValue(lBody, "username"), FormValue(lBody, "password"), out lAccount);
				if (lToken == null)
				{
					Reply(aContext, 401, new { error = "invalid_grant", error_description = "Bad login/password combination" });
					return;
				}
				Reply(aContext, 200, new { access_token = lToken, token_type = "bearer", user_id = lAccount.UserId });
			}
			else if (lMethod == "GET" && (Is(lPath, "ping") || Is(lPath, "game-data", "OnlineVersion.json")))
			{
				// The services are up; the version of the game they ask for.
				Reply(aContext, 200, new { NordadexConfiguration = m_Accounts.OnlineVersion });
			}
			else if (lMethod == "GET" && lPath.Length == 2 && lPath[0] == "avatars" && m_Accounts.AvatarFolder != null
				&& File.Exists(Path.Combine(m_Accounts.AvatarFolder, Path.GetFileName(lPath[1]))))
			{
				byte[] lImage = File.ReadAllBytes(Path.Combine(m_Accounts.AvatarFolder, Path.GetFileName(lPath[1])));
				aContext.Response.ContentType = "image/png";
				aContext.Response.OutputStream.Write(lImage, 0, lImage.Length);
			}
			else if (lMethod == "POST" && Is(lPath, "users"))
			{
				var lForm = JsonConvert.DeserializeAnonymousType(lBody, new { LoginName = "", Password = "", Email = "", Newsletter = false });
				string lError;
				Account lAccount = m_Accounts.Register(lForm.LoginName, lForm.Password, lForm.Email, lForm.Newsletter, out lError);
				if (lAccount == null)
				{
					Reply(aContext, 400, new { error = "invalid_request", error_code = lError, error_description = "Refused: " + lError });
					return;
				}
				Reply(aContext, 201, UserOf(lAccount));
			}
			else if (lMethod == "GET" && Is(lPath, "users"))
			{
				var lFound = m_Accounts.ByEmail(lRequest.QueryString["email"]);
				Reply(aContext, 200, new { Elements = lFound.Select(a => new { a.UserId, a.LoginName }), Offset = 0, Total = lFound.Count });
			}
			else if (lMethod == "POST" && lPath.Length == 3 && Is(lPath, "users", lPath[1], "password-reset") && m_Accounts.ById(Id(lPath[1])) is Account lReset)
			{
				m_Accounts.ResetPassword(lReset);
				Reply(aContext, 200, new { });
			}
			else if (lPath[0] == "users" && lSignedIn == null)
			{
				Reply(aContext, 401, new { error = "invalid_token" });
			}
			else if (lMethod == "GET" && Is(lPath, "users", "me"))
			{
				Reply(aContext, 200, UserOf(lSignedIn));
			}
			else if (lMethod == "POST" && Is(lPath, "users", "me", "awards"))
			{
				var lAwards = JsonConvert.DeserializeAnonymousType(lBody, new[] { new { Tag = "" } });
				m_Accounts.Change(() => lSignedIn.Awards = lSignedIn.Awards.Union(lAwards.Select(a => a.Tag)).ToList());
				Reply(aContext, 200, new { });
			}
			else if (lPath.Length == 4 && Is(lPath, "users", "me", "game-data", lPath[3]))
			{
				Dictionary<string, string> lData;
				if (lMethod == "PUT")
				{
					lData = JsonConvert.DeserializeObject<Dictionary<string, string>>(lBody);
					m_Accounts.Change(() => lSignedIn.GameData[lPath[3]] = lData);
				}
				if (!lSignedIn.GameData.TryGetValue(lPath[3], out lData))
				{
					Reply(aContext, 404, new { error = "not_found" });
					return;
				}
				Reply(aContext, 200, lData);
			}
			else if (lMethod == "GET" && lPath.Length == 2 && Is(lPath, "users", lPath[1]) && m_Accounts.ById(Id(lPath[1])) is Account lUser)
			{
				Reply(aContext, 200, UserOf(lUser));
			}
			else if (lMethod == "GET" && lPath.Length == 3 && Is(lPath, "users", lPath[1], "awards") && m_Accounts.ById(Id(lPath[1])) is Account lAwarded)
			{
				Reply(aContext, 200, new { Elements = lAwarded.Awards.Select(t => new { Tag = t, lAwarded.UserId, GameId = -1, CreatedAt = (string)null }), Offset = 0, Total = lAwarded.Awards.Count });
			}
			else if (lMethod == "GET" && lPath.Length == 4 && Is(lPath, "ranks", lPath[1], "users", lPath[3]) && m_Accounts.ById(Id(lPath[3])) is Account lRanked)
			{
				Reply(aContext, 200, new { Id = lRanked.UserId, Name = lRanked.LoginName, lRanked.Score, lRanked.NbGames, lRanked.Karma });
			}
			else if (lMethod == "GET" && lPath.Length == 2 && lPath[0] == "ranks")
			{
				// A page of the ranking, best score first.
				var lRanking = m_Accounts.Ranking();
				int lOffset = int.TryParse(lRequest.QueryString["offset"], out lId) ? lId : 0;
				int lLimit = int.TryParse(lRequest.QueryString["limit"], out lId) ? lId : lRanking.Count;
				var lPage = lRanking.Skip(lOffset).Take(lLimit).Select((a, i) => new { Id = a.UserId, Name = a.LoginName, Rank = lOffset + i + 1, a.Score, a.NbGames });
				Reply(aContext, 200, new { Elements = lPage, Offset = lOffset, Total = lRanking.Count });
			}
			else
			{
				Reply(aContext, 404, new { error = "not_found" });
			}
		}

		/// <summary>The path is those segments.</summary>
		private static bool Is(string[] aPath, params string[] aSegments)
		{
			return aPath.Length == aSegments.Length && aPath.SequenceEqual(aSegments);
		}

		private static int Id(string aSegment)
		{
			int lId;
			return int.TryParse(aSegment, out lId) ? lId : -1;
		}

		/// <summary>An account as the client reads a user.</summary>
		private static object UserOf(Account aAccount)
		{
			return new { aAccount.UserId, aAccount.LoginName, Avatar = aAccount.Avatar ?? string.Empty };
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
