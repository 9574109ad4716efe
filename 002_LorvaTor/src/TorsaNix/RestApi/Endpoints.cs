using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RentaBex.Common.Plugin.Domain;
using RentaBex.Common.Plugin.Domain.Data;
using TorsaNix.OAuth2;
using TorsaNix.Web;
using UnityEngine.Networking;

namespace TorsaNix.RestApi
{
	/// <summary>
	/// A call of the account services (REST, JSON) at the NetworkParameters' REST base. Execute
	/// waits for the sign-in when the call needs it (see OAuthGate), then sends it; the callback
	/// runs on the main thread with the result or the error (an ApiResponseError). After Abort the
	/// callback never runs.
	/// </summary>
	public abstract class Endpoint<TResult> where TResult : class
	{
		#region Fields

		private readonly OAuthGate m_Gate;
		private readonly NetworkParameters m_Parameters;
		private readonly string m_Method;
		private readonly string m_Path;
		private readonly object m_Body;
		private readonly bool m_NeedsSignIn;
		private UnityWebRequest m_Request;
		private bool m_Aborted;

		#endregion

		protected Endpoint(OAuthGate aGate, NetworkParameters aParameters, string aMethod, string aPath, object aBody, bool aNeedsSignIn)
		{
			m_Gate = aGate;
			m_Parameters = aParameters;
			m_Method = aMethod;
			m_Path = aPath;
			m_Body = aBody;
			m_NeedsSignIn = aNeedsSignIn;
		}

		public void Execute(Action<TResult, WebError> aCallback)
		{
			m_Aborted = false;
			if (m_NeedsSignIn)
			{
				m_Gate.Authorize(() => Send(aCallback), Abort);
			}
			else
			{
				Send(aCallback);
			}
		}

		public void Abort()
		{
			m_Aborted = true;
			if (m_Request != null)
			{
				m_Request.Abort();
			}
		}

		private void Send(Action<TResult, WebError> aCallback)
		{
			if (m_Aborted)
			{
				return;
			}
			string lBody = m_Body != null ? JsonConvert.SerializeObject(m_Body) : null;
			m_Request = WebCall.Send(m_Method, m_Parameters.RestBaseUrl + m_Path, lBody, "application/json", m_Gate.AccessToken, aRequest =>
			{
				if (m_Aborted)
				{
					return;
				}
				WebError lError = WebCall.ErrorOf<ApiResponseError>(aRequest);
				TResult lResult = null;
				if (lError == null)
				{
					try
					{
						lResult = JsonConvert.DeserializeObject<TResult>(aRequest.downloadHandler.text);
					}
					catch (JsonException e)
					{
						lError = new ApiResponseError { status = (int)aRequest.responseCode, error = "invalid_response", error_description = e.Message };
					}
				}
				aCallback(lResult, lError);
			});
		}

		/// <summary>The query string of the pairs whose value is set (not null, not negative).</summary>
		protected static string Query(params object[] aPairs)
		{
			List<string> lParts = new List<string>();
			for (int i = 0; i + 1 < aPairs.Length; i += 2)
			{
				object lValue = aPairs[i + 1];
				if (lValue == null || (lValue is int && (int)lValue < 0))
				{
					continue;
				}
				lParts.Add(aPairs[i] + "=" + Uri.EscapeDataString(lValue.ToString()));
			}
			return lParts.Count == 0 ? string.Empty : "?" + string.Join("&", lParts.ToArray());
		}
	}

	/// <summary>
	/// A call whose callers want only its error.
	/// </summary>
	public abstract class Endpoint : Endpoint<object>
	{
		protected Endpoint(OAuthGate aGate, NetworkParameters aParameters, string aMethod, string aPath, object aBody, bool aNeedsSignIn)
			: base(aGate, aParameters, aMethod, aPath, aBody, aNeedsSignIn)
		{
		}

		public void Execute(Action<WebError> aCallback)
		{
			Execute((aResult, aError) => aCallback(aError));
		}
	}

	/// <summary>The signed-in account (GET users/me), or another by id (GET users/{id}).</summary>
	public class GetUserDetailsEndpoint : Endpoint<User>
	{
		public GetUserDetailsEndpoint(OAuthGate aGate, NetworkParameters aParameters, Extras aExtras)
			: base(aGate, aParameters, "GET", "users/me" + Query("extras", (int)aExtras), null, true)
		{
		}

		public GetUserDetailsEndpoint(OAuthGate aGate, NetworkParameters aParameters, int aUserId, Extras aExtras)
			: base(aGate, aParameters, "GET", "users/" + aUserId + Query("extras", (int)aExtras), null, true)
		{
		}
	}

	/// <summary>Creates an account (POST users); no sign-in needed.</summary>
	public class UserSignUpEndpoint : Endpoint<User>
	{
		public UserSignUpEndpoint(OAuthGate aGate, NetworkParameters aParameters, string aLoginName, string aPassword, string aEmail, bool aNewsletter)
			: base(aGate, aParameters, "POST", "users", new { LoginName = aLoginName, Password = aPassword, Email = aEmail, Newsletter = aNewsletter }, false)
		{
		}
	}

	/// <summary>Finds accounts by e-mail address (GET users?email=); no sign-in needed.</summary>
	public class SearchByEmailEndpoint : Endpoint<PaginatedResult<UserSearchResult>>
	{
		public SearchByEmailEndpoint(OAuthGate aGate, NetworkParameters aParameters, string aEmail, Extras aExtras)
			: base(aGate, aParameters, "GET", "users" + Query("email", aEmail, "extras", (int)aExtras), null, false)
		{
		}
	}

	/// <summary>Sends an account its password-reset mail (POST users/{id}/password-reset).</summary>
	public class ResetPasswordEndpoint : Endpoint
	{
		public ResetPasswordEndpoint(OAuthGate aGate, NetworkParameters aParameters, int aUserId)
			: base(aGate, aParameters, "POST", "users/" + aUserId + "/password-reset", new { }, false)
		{
		}
	}

	/// <summary>An account's rank for a game type (GET ranks/{type}/users/{id}).</summary>
	public class FetchRankEndpoint : Endpoint<FetchRank>
	{
		public FetchRankEndpoint(OAuthGate aGate, NetworkParameters aParameters, int aUserId, string aGameType)
			: base(aGate, aParameters, "GET", "ranks/" + Uri.EscapeDataString(aGameType) + "/users/" + aUserId, null, false)
		{
		}
	}

	/// <summary>A page of a game variant's leaderboard (GET ranks/{variant}?type=&offset=&limit=).</summary>
	public class FetchGameRankEndpoint : Endpoint<PaginatedResult<FetchGameRank>>
	{
		public FetchGameRankEndpoint(OAuthGate aGate, NetworkParameters aParameters, string aGameVariant, RankingType aType, int aOffset, int aLimit)
			: base(aGate, aParameters, "GET", "ranks/" + Uri.EscapeDataString(aGameVariant) + Query("type", aType, "offset", aOffset, "limit", aLimit), null, false)
		{
		}
	}

	/// <summary>
	/// A page of an account's awards for a game (GET users/{id}/awards); a null tag or a negative
	/// number leaves that filter out.
	/// </summary>
	public class GetAwardsEndpoint : Endpoint<PaginatedResult<Award>>
	{
		public GetAwardsEndpoint(OAuthGate aGate, NetworkParameters aParameters, int aUserId, string aGameName, string aTag, int aGameId, int aOffset, int aLimit)
			: base(aGate, aParameters, "GET", "users/" + aUserId + "/awards" + Query("game", aGameName, "tag", aTag, "game_id", aGameId, "offset", aOffset, "limit", aLimit), null, true)
		{
		}
	}

	/// <summary>Gives the signed-in account awards (POST users/me/awards).</summary>
	public class AddAwardsEndpoint : Endpoint
	{
		public AddAwardsEndpoint(OAuthGate aGate, NetworkParameters aParameters, Award[] aAwards)
			: base(aGate, aParameters, "POST", "users/me/awards", aAwards, true)
		{
		}
	}

	/// <summary>Stores key/value game data of the signed-in account in a slot (PUT users/me/game-data/{slot}).</summary>
	public class SetGameDataEndpoint : Endpoint<Dictionary<string, string>>
	{
		public SetGameDataEndpoint(OAuthGate aGate, NetworkParameters aParameters, string aSlot, Dictionary<string, string> aData)
			: base(aGate, aParameters, "PUT", "users/me/game-data/" + Uri.EscapeDataString(aSlot), aData, true)
		{
		}
	}

	/// <summary>Reads the key/value game data of a slot of the signed-in account (GET users/me/game-data/{slot}).</summary>
	public class GetGameDataEndpoint : Endpoint<Dictionary<string, string>>
	{
		public GetGameDataEndpoint(OAuthGate aGate, NetworkParameters aParameters, string aSlot)
			: base(aGate, aParameters, "GET", "users/me/game-data/" + Uri.EscapeDataString(aSlot), null, true)
		{
		}
	}
}
