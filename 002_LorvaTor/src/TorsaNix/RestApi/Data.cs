using System.Collections.Generic;

namespace TorsaNix.RestApi
{
	// The account services' answers, read from JSON by property name (any letter case).

	/// <summary>
	/// An account: its id, login name and avatar image (a name or an address).
	/// </summary>
	public class User
	{
		public int UserId { get; set; }
		public string LoginName { get; set; }
		public string Avatar { get; set; }
	}

	/// <summary>
	/// An account found by its e-mail address.
	/// </summary>
	public class UserSearchResult
	{
		public int UserId { get; set; }
		public string LoginName { get; set; }
	}

	/// <summary>
	/// One player's rank for the game: score, games played and karma.
	/// </summary>
	public class FetchRank
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int Score { get; set; }
		public int NbGames { get; set; }
		public int Karma { get; set; }
	}

	/// <summary>
	/// One line of a game variant's leaderboard.
	/// </summary>
	public class FetchGameRank
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int Rank { get; set; }
		public int Score { get; set; }
		public int NbGames { get; set; }
	}

	/// <summary>
	/// An achievement of an account, by tag; -1 ids and a null date let the service fill in the
	/// signed-in account, this game and now.
	/// </summary>
	public class Award
	{
		public Award()
		{
		}

		public Award(string aTag, int aUserId, int aGameId, string aCreatedAt)
		{
			Tag = aTag;
			UserId = aUserId;
			GameId = aGameId;
			CreatedAt = aCreatedAt;
		}

		public string Tag { get; set; }
		public int UserId { get; set; }
		public int GameId { get; set; }
		public string CreatedAt { get; set; }
	}

	/// <summary>
	/// A product of the publisher's showcase (the "more games" view).
	/// </summary>
	public class ShowcaseProduct
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string ShopDigitalUrl { get; set; }
		public string ShopPhysicalUrl { get; set; }
	}

	/// <summary>
	/// One page of a longer list: its elements, where it starts and how many there are in all.
	/// </summary>
	public class PaginatedResult<T>
	{
		public List<T> Elements { get; set; } = new List<T>();
		public int Offset { get; set; }
		public int Total { get; set; }
	}
}
