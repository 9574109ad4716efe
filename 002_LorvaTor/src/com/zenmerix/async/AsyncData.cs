// The game server protocol's data classes and enums of the async namespace (SoldeLix keys 53 to
// 62, 157 to 164, 198 to 207 and the nested keys 223 to 245): what the requests carry. SoldeLix
// writes and reads their fields by the numbers of their [ProtoMember] attributes; a class whose
// fields no code reads is left empty.
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmerix.async
{
	/// <summary>
	/// Where a game stands on the server. The code names some states twice (older and newer
	/// callers): those names are the same value.
	/// </summary>
	public enum GameStatus
	{
		Invitation = 1,
		WAITING = 2,
		GameStarted = 3,
		ActionRequired = 4,
		Endgame = 5,
		Ready = WAITING,
		Playing = GameStarted,
		In_Progress = GameStarted,
	}

	/// <summary>
	/// Why the server refused a request (ErrorRequest.code).
	/// </summary>
	public enum ErrorCode
	{
		NoSuchMatch = 1,
		DuplicateSession = 2,
		NotYourTurn = 3,
	}

	/// <summary>
	/// A game of the lobby: its id, its configuration and the players seated so far.
	/// </summary>
	public class GameDetails : com.zenmerix.IGameDetails
	{
		[ProtoMember(1)] public long game_id { get; set; }
		[ProtoMember(2)] public GameConfiguration configuration { get; set; }
		[ProtoMember(3)] public List<com.zenmerix.Player> players { get; set; } = new List<com.zenmerix.Player>();
	}

	/// <summary>
	/// A started (or invitation) game as the server reports it: the lobby details plus its status,
	/// turn, the players who forfeited, timed out or left, who plays next, and the game data. It
	/// is a GameDetails, so a caller holding either kind as the current game can use it as one.
	/// </summary>
	public class StatusReport : GameDetails
	{
		[ProtoMember(4)] public GameStatus status;
		[ProtoMember(5)] public int turn_id;
		[ProtoMember(6)] public int turn_index;
		[ProtoMember(7)] public List<int> next_player_ids = new List<int>();
		[ProtoMember(8)] public List<int> forfeiters = new List<int>();
		[ProtoMember(9)] public List<int> timed_out_players = new List<int>();
		[ProtoMember(10)] public List<int> left_players = new List<int>();
		[ProtoMember(11)] public byte[] data;
		[ProtoMember(12)] public InvitationDetails invitation;
		[ProtoMember(13)] public long game_created_at;

		/// <summary>
		/// One seat's clock of a game (ClocksStatusRequest.clock).
		/// </summary>
		public class PlayerClock
		{
			[ProtoMember(1)] public int player_id;
			[ProtoMember(2)] public GameClock clock;
		}
	}

	/// <summary>
	/// What the creator chose for a game: name, seats, rating and karma limits, time-out, mode
	/// and the game's own setup (data).
	/// </summary>
	public class GameConfiguration
	{
		[ProtoMember(1)] public string name;
		[ProtoMember(2)] public int min_players;
		[ProtoMember(3)] public int max_players;
		[ProtoMember(4)] public int first_player;
		[ProtoMember(5)] public int min_karma;
		[ProtoMember(6)] public int min_rankscore;
		[ProtoMember(7)] public bool rated;
		[ProtoMember(8)] public bool @private;
		[ProtoMember(9)] public int timeout;
		[ProtoMember(10)] public bool lurkable;
		[ProtoMember(11)] public GameMode game_mode;
		[ProtoMember(12)] public byte[] data;

		/// <summary>
		/// Whether all players stay online for the game (synchronous) or play turn by turn.
		/// Callers spell the names both ways: they are the same values.
		/// </summary>
		public enum GameMode
		{
			synchronous = 1,
			asynchronous = 2,
			Synchronous = synchronous,
			Asynchronous = asynchronous,
		}

		public enum Observers { }
	}

	/// <summary>
	/// Time left to a player, in milliseconds.
	/// </summary>
	public class GameClock
	{
		[ProtoMember(1)] public long remaining;
	}

	/// <summary>
	/// The answers of the invited players of a game.
	/// </summary>
	public class InvitationDetails
	{
		[ProtoMember(1)] public List<Confirmation> confirmation = new List<Confirmation>();

		/// <summary>
		/// Whether one invited player (by seat id) accepted.
		/// </summary>
		public class Confirmation
		{
			[ProtoMember(1)] public int player_id;
			[ProtoMember(2)] public bool accepted;
		}
	}

	/// <summary>
	/// A lobby member as the lobby's player list names him.
	/// </summary>
	public class SmallPlayer
	{
		[ProtoMember(1)] public int w_w_w_id;
		[ProtoMember(2)] public string name;
	}

	/// <summary>
	/// A friend that was removed, by account id.
	/// </summary>
	public class AsyncBuddy
	{
		[ProtoMember(1)] public int player_id;
	}

	/// <summary>
	/// An ignored player that was removed, by account id.
	/// </summary>
	public class AsyncIgnore
	{
		[ProtoMember(1)] public int player_id;
	}

	/// <summary>
	/// The friends of the connected player.
	/// </summary>
	public class AsyncBuddyList
	{
		[ProtoMember(1)] public List<com.zenmerix.Player> player = new List<com.zenmerix.Player>();
	}

	/// <summary>
	/// The players the connected player ignores.
	/// </summary>
	public class AsyncIgnoreList
	{
		[ProtoMember(1)] public List<com.zenmerix.Player> player = new List<com.zenmerix.Player>();
	}

	/// <summary>
	/// The lobby's games.
	/// </summary>
	public class GameList
	{
		[ProtoMember(1)] public List<GameDetails> games = new List<GameDetails>();
	}

	/// <summary>
	/// One line of a chat: who wrote it (name and seat or account id), the text and when
	/// (Unix time).
	/// </summary>
	public class ChatHistoryEntry
	{
		[ProtoMember(1)] public string from;
		[ProtoMember(2)] public int player_id;
		[ProtoMember(3)] public string text;
		[ProtoMember(4)] public long timestamp;
	}

	#region Classes no client code reads

	public class Session { }
	public class AutomatchGameData
	{
		public class OnlineFeature { }
		public class Requirement
		{
			public enum Function { }
			public enum Type { }
		}
		public class Property { }
		public class Value { }
	}
	public class NotificationData { }
	public class KarmaUpdate { }
	public class Packet { }
	public class GameNotification
	{
		public enum Event { }
	}
	public class PlayerPregameData { }
	public class Message { }
	public class PlayerSession { }
	public class PartnerToken { }
	public class Credentials { }
	public class Address { }
	public class EmbeddedPayload { }
	public class ContactList { }
	public class ContactLists { }
	public class SteamPlayer { }

	#endregion
}
