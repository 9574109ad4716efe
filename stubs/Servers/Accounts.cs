// Stand-in of the online services: the accounts they know, the sign-in tokens they gave, and what
// the accounts stored (awards, the game data slots); kept in its JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Servers
{
	/// <summary>
	/// An account of the services: its id, login name, password, e-mail, avatar image name, its
	/// rank, the awards it earned, its game data slots, its friends and the players it ignores.
	/// </summary>
	public class Account
	{
		public int UserId;
		public string LoginName;
		public string Password;
		public string Email = string.Empty;
		public bool Newsletter;
		public string Avatar = string.Empty;
		public int Score = 1500;
		public int NbGames;
		public int Karma = 50;
		public List<string> Awards = new List<string>();
		public Dictionary<string, Dictionary<string, string>> GameData = new Dictionary<string, Dictionary<string, string>>();
		public List<int> Buddies = new List<int>();
		public List<int> Ignored = new List<int>();
	}

	/// <summary>
	/// The state the services keep: the version of the game online and the accounts. The file
	/// holds it as JSON.
	/// </summary>
	public class ServiceState
	{
		public int OnlineVersion;
		public List<Account> Accounts = new List<Account>();
	}

	/// <summary>
	/// The accounts, read from a JSON file (a ServiceState) and written back on each change, and the
	/// tokens of the sign-ins. Both servers share it; it is safe to call from their threads.
	/// </summary>
	public class Accounts
	{
		#region Fields

		/// <summary>What the client's address checks let through that the services refuse: a top-level domain of one letter.</summary>
		private static readonly Regex MAIL = new Regex(@"^[^@\s]+@[^@\s]+\.[a-z]{2,}$", RegexOptions.IgnoreCase);

		private readonly ServiceState m_State;
		private readonly string m_Path;
		private readonly Dictionary<string, Account> m_Tokens = new Dictionary<string, Account>();

		#endregion

		public Accounts(List<Account> aAccounts) : this(new ServiceState { Accounts = aAccounts }, null)
		{
		}

		public Accounts(ServiceState aState, string aPath)
		{
			m_State = aState;
			m_Path = aPath;
		}

		public static Accounts Load(string aPath)
		{
			return new Accounts(JsonConvert.DeserializeObject<ServiceState>(File.ReadAllText(aPath)), aPath);
		}

		/// <summary>The avatar images' folder, beside the state file (none without a file).</summary>
		public string AvatarFolder
		{
			get { return m_Path == null ? null : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(m_Path)), "avatars"); }
		}

		/// <summary>The version of the game the services ask for.</summary>
		public int OnlineVersion
		{
			get { lock (m_Tokens) { return m_State.OnlineVersion; } }
			set { Change(() => m_State.OnlineVersion = value); }
		}

		/// <summary>
		/// A new token for the account of this login name and password; null if none matches.
		/// </summary>
		public string SignIn(string aLoginName, string aPassword, out Account aAccount)
		{
			lock (m_Tokens)
			{
				aAccount = m_State.Accounts.Find(a => string.Equals(a.LoginName, aLoginName, StringComparison.OrdinalIgnoreCase) && a.Password == aPassword);
				if (aAccount == null)
				{
					return null;
				}
				string lToken = Guid.NewGuid().ToString("N");
				m_Tokens[lToken] = aAccount;
				return lToken;
			}
		}

		/// <summary>
		/// The account a token was given to, or null.
		/// </summary>
		public Account ByToken(string aToken)
		{
			lock (m_Tokens)
			{
				Account lAccount;
				return aToken != null && m_Tokens.TryGetValue(aToken, out lAccount) ? lAccount : null;
			}
		}

		public Account ById(int aUserId)
		{
			lock (m_Tokens)
			{
				return m_State.Accounts.Find(a => a.UserId == aUserId);
			}
		}

		/// <summary>The accounts of that e-mail address (case aside).</summary>
		public List<Account> ByEmail(string aEmail)
		{
			lock (m_Tokens)
			{
				return m_State.Accounts.FindAll(a => string.Equals(a.Email, aEmail, StringComparison.OrdinalIgnoreCase));
			}
		}

		/// <summary>The accounts by score, best first.</summary>
		public List<Account> Ranking()
		{
			lock (m_Tokens)
			{
				return m_State.Accounts.OrderByDescending(a => a.Score).ThenBy(a => a.UserId).ToList();
			}
		}

		/// <summary>
		/// A new account; null and the service's error code (API001 a bad e-mail, API011 an
		/// e-mail in use, API013 a name in use) when refused.
		/// </summary>
		public Account Register(string aLoginName, string aPassword, string aEmail, bool aNewsletter, out string aErrorCode)
		{
			lock (m_Tokens)
			{
				aErrorCode = !MAIL.IsMatch(aEmail ?? string.Empty) ? "API001"
					: m_State.Accounts.Exists(a => string.Equals(a.Email, aEmail, StringComparison.OrdinalIgnoreCase)) ? "API011"
					: m_State.Accounts.Exists(a => string.Equals(a.LoginName, aLoginName, StringComparison.OrdinalIgnoreCase)) ? "API013"
					: null;
				if (aErrorCode != null)
				{
					return null;
				}
				var lAccount = new Account
				{
					UserId = m_State.Accounts.Count == 0 ? 1 : m_State.Accounts.Max(a => a.UserId) + 1,
					LoginName = aLoginName, Password = aPassword, Email = aEmail, Newsletter = aNewsletter
				};
				m_State.Accounts.Add(lAccount);
				Save();
				return lAccount;
			}
		}

		/// <summary>Gives the account a new password, and mails it (here, to the services' log).</summary>
		public void ResetPassword(Account aAccount)
		{
			Change(() => aAccount.Password = Guid.NewGuid().ToString("N").Substring(0, 10));
			Console.WriteLine("Mail to " + aAccount.Email + ": the new password of " + aAccount.LoginName + " is " + aAccount.Password);
		}

		/// <summary>Applies a change to the state and writes the state to its file.</summary>
		public void Change(Action aChange)
		{
			lock (m_Tokens)
			{
				aChange();
				Save();
			}
		}

		private void Save()
		{
			if (m_Path != null)
			{
				File.WriteAllText(m_Path, JsonConvert.SerializeObject(m_State, Formatting.Indented));
			}
		}
	}
}
