// The game server protocol's account, ranking, achievement and game-details classes (SoldeLix
// keys 12 to 34 and the nested keys 217 to 221). SoldeLix writes and reads their fields by the
// numbers of their [ProtoMember] attributes; a class whose fields no code reads is left empty.
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmerix
{
	/// <summary>
	/// A player as the game server knows him: his seat id in a game (id), his account id
	/// (w_w_w_id), his name, avatar, karma and whether a robot plays for him.
	/// </summary>
	public class Player : IPlayer
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int w_w_w_id;
		[ProtoMember(3)] public string name;
		[ProtoMember(4)] public Avatar avatar;
		[ProtoMember(5)] public int karma;
		[ProtoMember(6)] public bool is_bot;
	}

	/// <summary>
	/// A player's picture, named by the file the avatar server holds.
	/// </summary>
	public class Avatar
	{
		[ProtoMember(1)] public string image;
	}

	/// <summary>
	/// What every kind of game description holds: a lobby game (GameDetails) or a started game
	/// (StatusReport, itself a GameDetails). The include numbers let SoldeLix keep the concrete
	/// kind; the most derived comes first.
	/// </summary>
	[ProtoInclude(2, typeof(com.zenmerix.async.StatusReport))]
	[ProtoInclude(1, typeof(com.zenmerix.async.GameDetails))]
	public interface IGameDetails
	{
		long game_id { get; set; }
		com.zenmerix.async.GameConfiguration configuration { get; set; }
		List<Player> players { get; set; }
	}

	/// <summary>
	/// Any kind of player description; Player is the one the server sends.
	/// </summary>
	[ProtoInclude(1, typeof(Player))]
	public interface IPlayer
	{
	}

	/// <summary>
	/// A player's (seat id) final score, as the game-over request reports it.
	/// </summary>
	public class FinalScore
	{
		[ProtoMember(1)] public int player_id;
		[ProtoMember(2)] public int score;
	}

	#region Classes no client code reads

	public class GameData { }
	public class PlayerPreferences { }
	public class Table { }
	public class Client { }
	public class Buddy { }
	public class BuddyList { }
	public class Rank { }
	public class PlayerRankingUpdate { }
	public class RankingUpdate { }
	public class GameRankingInfo
	{
		public enum RankingUpdateCondition { }
	}
	public class GameOutcome { }
	public class PlayerAchievement { }
	public class Achievement
	{
		public enum Type { }
		public enum Unicity { }
		public enum Status { }
	}
	public class PlayerAchievementUpdate { }
	public class AchievementUpdate { }
	public class AccessRights
	{
		public class Right { }
	}
	public class Invitation { }
	public class RematchData { }

	#endregion
}
