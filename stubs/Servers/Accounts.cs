// Stand-in of the online services: the accounts they know and the sign-in tokens they gave.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Servers
{
	/// <summary>
	/// An account of the services: its id, login name, password and avatar image name.
	/// </summary>
	public class Account
	{
		public int UserId;
		public string LoginName;
		public string Password;
		public string Avatar = string.Empty;
	}

	/// <summary>
	/// The accounts, read from a JSON file (a list of Account), and the tokens of the sign-ins.
	/// Both servers share it; it is safe to call from their threads.
	/// </summary>
	public class Accounts
	{
		#region Fields

		private readonly List<Account> m_Accounts;
		private readonly Dictionary<string, Account> m_Tokens = new Dictionary<string, Account>();

		#endregion

		public Accounts(List<Account> aAccounts)
		{
			m_Accounts = aAccounts;
		}

		public static Accounts Load(string aPath)
		{
			return new Accounts(JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(aPath)));
		}

		/// <summary>
		/// A new token for the account of this login name and password; null if none matches.
		/// </summary>
		public string SignIn(string aLoginName, string aPassword, out Account aAccount)
		{
			lock (m_Tokens)
			{
				aAccount = m_Accounts.Find(a => string.Equals(a.LoginName, aLoginName, StringComparison.OrdinalIgnoreCase) && a.Password == aPassword);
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
	}
}
