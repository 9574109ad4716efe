// The game server protocol's requests of the async namespace (SoldeLix keys 63 to 156 and 165 to
// 197): the messages that the client's ServerConnection and the server exchange. Those the client
// code reads, or that ServerConnection fills from its callers' arguments, hold those fields;
// SoldeLix writes and reads them by the numbers of their [ProtoMember] attributes. The rest stay
// empty.
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmerix.async
{
	#region Session

	/// <summary>
	/// Opens a session for an account, proven by the sign-in token.
	/// </summary>
	public class AsyncAuthRequest
	{
		[ProtoMember(1)] public int w_w_w_id;
		[ProtoMember(2)] public string token;

		public class UserAgent { }
	}

	/// <summary>
	/// The session is open: the session and the connected player.
	/// </summary>
	public class AsyncConnectedRequest
	{
		[ProtoMember(1)] public Session session;
		[ProtoMember(2)] public com.zenmerix.Player player;
	}

	/// <summary>
	/// The session was refused, and why.
	/// </summary>
	public class AsyncConnectionErrorRequest
	{
		[ProtoMember(1)] public ConnectionError code;

		public enum ConnectionError { }
	}

	/// <summary>
	/// A request failed: the error, its message and the server's turn index then.
	/// </summary>
	public class ErrorRequest
	{
		[ProtoMember(1)] public ErrorCode code;
		[ProtoMember(2)] public string msg;
		[ProtoMember(3)] public int turn_index;
	}

	/// <summary>
	/// Asks for the server's statistics, and whether to keep sending them.
	/// </summary>
	public class AskServerStatisticsRequest
	{
		[ProtoMember(1)] public bool subscribe;
	}

	/// <summary>
	/// How many players are online and how many games are hosted.
	/// </summary>
	public class ServerStatisticsRequest
	{
		[ProtoMember(1)] public int players;
		[ProtoMember(2)] public int hosted_games;
	}

	#endregion

	#region Lobby

	/// <summary>
	/// The players in the lobby.
	/// </summary>
	public class LobbyPlayerListRequest
	{
		[ProtoMember(1)] public List<SmallPlayer> players = new List<SmallPlayer>();
	}

	/// <summary>
	/// Asks for one player's details, by account id.
	/// </summary>
	public class AskPlayerInfoRequest
	{
		[ProtoMember(1)] public int w_w_w_id;
	}

	/// <summary>
	/// One player's details.
	/// </summary>
	public class LobbyPlayerInfoRequest
	{
		[ProtoMember(1)] public com.zenmerix.Player player;
	}

	/// <summary>
	/// Creates a lobby game, with a password when it is private.
	/// </summary>
	public class LobbyCreateGameRequest
	{
		[ProtoMember(1)] public GameConfiguration configuration;
		[ProtoMember(2)] public string password;
	}

	/// <summary>
	/// Creates a game for invited friends (account ids).
	/// </summary>
	public class EngageGameWithFriendsRequest
	{
		[ProtoMember(1)] public GameConfiguration configuration;
		[ProtoMember(2)] public List<int> invited = new List<int>();
	}

	/// <summary>
	/// The lobby game that this client created.
	/// </summary>
	public class LobbyGameCreatedRequest
	{
		[ProtoMember(1)] public GameDetails game;
	}

	/// <summary>
	/// Joins a lobby game, with its password when it is private.
	/// </summary>
	public class LobbyJoinGameRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public string password;
	}

	/// <summary>
	/// A player (account id) joined a lobby game, with the game as it is now.
	/// </summary>
	public class LobbyNewPlayerRequest
	{
		[ProtoMember(1)] public GameDetails game;
		[ProtoMember(2)] public int joining_player;
	}

	/// <summary>
	/// The join was refused, and why.
	/// </summary>
	public class LobbyJoinDeniedRequest
	{
		[ProtoMember(1)] public JoinError cause;

		public enum JoinError
		{
			NoSuchGame = 2,
			GameFull = 3,
			WrongPassword = 4,
		}
	}

	/// <summary>
	/// Leaves a lobby game.
	/// </summary>
	public class LobbyLeaveGameRequest
	{
		[ProtoMember(1)] public long game_id;
	}

	/// <summary>
	/// A player left a lobby game.
	/// </summary>
	public class LobbyPlayerLeftGameRequest
	{
		[ProtoMember(1)] public com.zenmerix.Player leaving_player;
	}

	/// <summary>
	/// A game started, or an invitation came (invited_by is the inviter's seat id, 0 for none).
	/// </summary>
	public class GameCreatedRequest
	{
		[ProtoMember(1)] public GameDetails details;
		[ProtoMember(2)] public int invited_by;
		[ProtoMember(3)] public int local_player_id;
	}

	/// <summary>
	/// Answers an invitation.
	/// </summary>
	public class AnswerInvitationRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public bool accept;
	}

	/// <summary>
	/// An invited player answered.
	/// </summary>
	public class InvitationAnsweredRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public bool accept;
		[ProtoMember(3)] public com.zenmerix.Player invitee;
	}

	#endregion

	#region Games

	/// <summary>
	/// The status reports of the connected player's games.
	/// </summary>
	public class GameStatusReportRequest
	{
		[ProtoMember(1)] public List<StatusReport> reports = new List<StatusReport>();
	}

	/// <summary>
	/// Tells the server which game (0 for none) the client now shows.
	/// </summary>
	public class SwitchedToGameRequest
	{
		[ProtoMember(1)] public long game_id;
	}

	/// <summary>
	/// Leaves a synchronous game for a while.
	/// </summary>
	public class LeaveSyncGameRequest
	{
		[ProtoMember(1)] public long game_id;
	}

	/// <summary>
	/// Comes back to a synchronous game.
	/// </summary>
	public class ResumeSyncGameRequest
	{
		[ProtoMember(1)] public long game_id;
	}

	/// <summary>
	/// Ends a player's action: who acted, who plays next and the new game data.
	/// </summary>
	public class CommitActionRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public int player_id;
		[ProtoMember(3)] public List<int> next_player_ids = new List<int>();
		[ProtoMember(4)] public byte[] data;
	}

	/// <summary>
	/// The server took the action.
	/// </summary>
	public class ActionCommitedRequest
	{
		[ProtoMember(1)] public long game_id;
	}

	/// <summary>
	/// Whose turn it is now.
	/// </summary>
	public class ActionRequiredRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public List<int> next_player_ids = new List<int>();
	}

	/// <summary>
	/// Sends game data to some players of a game (seat ids).
	/// </summary>
	public class MulticastDataRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public List<int> receivers = new List<int>();
		[ProtoMember(3)] public byte[] data;
	}

	/// <summary>
	/// Game data from another player.
	/// </summary>
	public class ClientDataRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public byte[] data;
	}

	/// <summary>
	/// A player timed out.
	/// </summary>
	public class PlayerTimeoutRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public int offender_id;

		/// <summary>
		/// How a seat ended up played by a robot.
		/// </summary>
		public enum PlayerStatus
		{
			Left = 1,
		}
	}

	/// <summary>
	/// A seat is now played by a robot, or back by its player.
	/// </summary>
	public class PlayerReplacedRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public int player_id;
		[ProtoMember(3)] public bool become_robot;
		[ProtoMember(4)] public PlayerTimeoutRequest.PlayerStatus status;
	}

	/// <summary>
	/// Which players of the current game (seat ids) are away, present or in the game.
	/// </summary>
	public class PlayerPresenceUpdateRequest
	{
		[ProtoMember(1)] public List<int> absent = new List<int>();
		[ProtoMember(2)] public List<int> present = new List<int>();
		[ProtoMember(3)] public List<int> in_game = new List<int>();
	}

	/// <summary>
	/// Asks for the clocks of a game.
	/// </summary>
	public class GetClocksRequest
	{
		[ProtoMember(1)] public long game_id;
	}

	/// <summary>
	/// The clocks of a game, one per seat.
	/// </summary>
	public class ClocksStatusRequest
	{
		[ProtoMember(1)] public List<StatusReport.PlayerClock> clock = new List<StatusReport.PlayerClock>();
	}

	/// <summary>
	/// Forfeits a game.
	/// </summary>
	public class GameForfeitRequest
	{
		[ProtoMember(1)] public long game_id;
	}

	/// <summary>
	/// A player (seat id) forfeited a game.
	/// </summary>
	public class GameForfeitedRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public int player_id;
	}

	/// <summary>
	/// The game is over: the final scores, the final game data and whether it counts for ranks.
	/// </summary>
	public class GameOverRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public List<com.zenmerix.FinalScore> scores = new List<com.zenmerix.FinalScore>();
		[ProtoMember(3)] public byte[] data;
		[ProtoMember(4)] public bool rated;
	}

	/// <summary>
	/// The outcome of a game is known.
	/// </summary>
	public class GameOutcomeRequest
	{
		[ProtoMember(1)] public long game_id;
	}

	/// <summary>
	/// A player (seat id) saw the outcome.
	/// </summary>
	public class GameOutcomeConfirmationRequest
	{
		[ProtoMember(1)] public long game_id;
		[ProtoMember(2)] public int player_id;
	}

	/// <summary>
	/// The server aborted a game.
	/// </summary>
	public class GameAbortedRequest
	{
		[ProtoMember(1)] public long game_id;
	}

	#endregion

	#region Chat

	/// <summary>
	/// Sends a chat line to a game's players, or to the lobby when game_id is 0.
	/// </summary>
	public class MulticastChatRequest
	{
		[ProtoMember(1)] public string text;
		[ProtoMember(2)] public long game_id;
	}

	/// <summary>
	/// A chat line from a player.
	/// </summary>
	public class ClientChatRequest
	{
		[ProtoMember(1)] public com.zenmerix.Player sender;
		[ProtoMember(2)] public string text;
	}

	/// <summary>
	/// A chat line was not sent: the sender is blocked or muted.
	/// </summary>
	public class ClientChatBlockedRequest
	{
		[ProtoMember(1)] public com.zenmerix.Player sender;
		[ProtoMember(2)] public bool blocked;
		[ProtoMember(3)] public bool muted;
	}

	/// <summary>
	/// Asks for the chat of a game, or of the lobby when game_id is 0.
	/// </summary>
	public class GetChatHistoryRequest
	{
		[ProtoMember(1)] public long game_id;
	}

	/// <summary>
	/// The chat lines asked for.
	/// </summary>
	public class ClientChatHistoryRequest
	{
		[ProtoMember(1)] public List<ChatHistoryEntry> entry = new List<ChatHistoryEntry>();
	}

	#endregion

	#region Friends, ignore list and presence

	/// <summary>
	/// The connected player's friends.
	/// </summary>
	public class AsyncBuddyListContentRequest
	{
		[ProtoMember(1)] public AsyncBuddyList buddies;
	}

	/// <summary>
	/// Adds or removes a friend (account id).
	/// </summary>
	public class AsyncBuddyManagementRequest
	{
		[ProtoMember(1)] public Operation operation;
		[ProtoMember(2)] public int w_w_w_id;

		public enum Operation
		{
			Add = 1,
			Remove = 2,
		}
	}

	/// <summary>
	/// A friend was added.
	/// </summary>
	public class AsyncBuddyAddedRequest
	{
		[ProtoMember(1)] public com.zenmerix.Player added_buddy;
	}

	/// <summary>
	/// A friend was removed.
	/// </summary>
	public class AsyncBuddyRemovedRequest
	{
		[ProtoMember(1)] public AsyncBuddy removed_buddy;
	}

	/// <summary>
	/// The players the connected player ignores.
	/// </summary>
	public class AsyncIgnoreListContentRequest
	{
		[ProtoMember(1)] public AsyncIgnoreList ignores;
	}

	/// <summary>
	/// Adds or removes an ignored player (account id).
	/// </summary>
	public class AsyncIgnoreManagementRequest
	{
		[ProtoMember(1)] public Operation operation;
		[ProtoMember(2)] public int w_w_w_id;

		public enum Operation
		{
			Add = 1,
			Remove = 2,
		}
	}

	/// <summary>
	/// A player is now ignored.
	/// </summary>
	public class AsyncIgnoreAddedRequest
	{
		[ProtoMember(1)] public com.zenmerix.Player added_ignore;
	}

	/// <summary>
	/// A player is no longer ignored.
	/// </summary>
	public class AsyncIgnoreRemovedRequest
	{
		[ProtoMember(1)] public AsyncIgnore removed_ignore;
	}

	/// <summary>
	/// Asks for the presence of these players (account ids).
	/// </summary>
	public class RegisterPresenceRequest
	{
		[ProtoMember(1)] public List<int> players = new List<int>();
	}

	/// <summary>
	/// Which of the registered players (account ids) went away or came.
	/// </summary>
	public class AsyncBuddyPresencePartialUpdateRequest
	{
		[ProtoMember(1)] public List<int> absent = new List<int>();
		[ProtoMember(2)] public List<int> present = new List<int>();
	}

	#endregion

	#region Requests with no fields, or none that any code reads

	public class AsyncUnlinkDeviceRequest { }
	public class AsyncDeviceUnlinkedRequest { }
	public class AsyncDisconnectRequest { }
	public class EngageGameRequest { }
	public class GameEngagedRequest { }
	public class DisengageGameRequest { }
	public class GameDisengagedRequest { }
	public class PlayerJoinedRequest { }
	public class EstimateGameEngagementDurationRequest { }
	public class GameEngagementDurationEstimationRequest { }
	public class GameAbortRequest { }
	public class GameAbortedConfirmationRequest { }
	public class WaitingMessagesRequest
	{
		public class GameMessages { }
	}
	public class WhatsNewPussycatRequest { }
	public class AsyncBuddyListRequest { }
	public class SubscribePresenceServiceRequest { }
	public class UnsubscribePresenceServiceRequest { }
	public class UnregisterPresenceRequest { }
	public class EnterLobbyRequest { }
	public class LobbyEnteredRequest { }
	public class ExitLobbyRequest { }
	public class LobbyExitedRequest { }
	public class LobbyGameListRequest { }
	public class PauseClockRequest { }
	public class ClockPausedRequest { }
	public class ResumeClockRequest { }
	public class ClockResumedRequest { }
	public class AsyncIgnoreListRequest { }
	public class UserDataUpdateRequiredRequest { }
	public class UpdateUserDataRequest { }
	public class UserDataUpdatedRequest { }
	public class SubscribeToObservableGameListRequest { }
	public class SubscribedToObservableGameListRequest { }
	public class ObservableGameListRequest { }
	public class StartObserveGameRequest { }
	public class StopObserveGameRequest { }
	public class GameObservedRequest
	{
		public enum Status { }
	}
	public class TableRequest
	{
		public enum Type { }
		public class GameDetail { }
	}
	public class ChatRequest { }
	public class AuthRequest { }
	public class DisconnectRequest { }
	public class TableListRequest { }
	public class LurkRequest { }
	public class PlayerInfoRequest { }
	public class FindInfoRequest { }
	public class StartGameRequest { }
	public class CompressedTableList { }
	public class CompressedTableListRequest { }
	public class BuddyListRequest
	{
		public enum Action { }
		public enum Kind { }
	}
	public class YourTurnRequest { }
	public class OKRequest { }
	public class EndMatchRequest { }
	public class NewPlayerRequest { }
	public class LeaveGameRequest { }
	public class ChangeVisibilityRequest { }
	public class InitiateInvitationRequest { }
	public class InvitationRequest { }
	public class InvitationCancelledRequest { }
	public class InvitationDeniedRequest { }
	public class InvitationAcceptedRequest { }
	public class RematchAcceptRequest { }
	public class RematchAcceptedRequest { }
	public class RematchInvitationRequest { }
	public class UserAgentRequest { }
	public class LobbyContentRequest { }
	public class HotswapTableRequest { }
	public class KickRequest { }
	public class RefreshRightsRequest { }
	public class PlayerInfoChangedRequest { }
	public class PingRequest { }

	#endregion
}
