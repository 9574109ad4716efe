// Stand-in of the online services: the game server (sessions, the main lobby, friends, the ignore
// list, presence, chat, and the games: their rooms, invitations, turns and the relay of their data).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.zenmerix.async;
using RentaBex.PlayReal.Plugin.Network;

namespace Servers
{
	/// <summary>
	/// The game server on 127.0.0.1:port, speaking the frames of the game's ServerConnection. A
	/// session opens for the account whose sign-in token the client shows (a second session of an
	/// account ends the first). Its state is what the clients sent: who is signed in and in the main
	/// lobby, the friends and ignore lists (kept in the accounts), the chats, and the games with
	/// their seats (ids from 1), turns, clocks and last committed data. Requests it does not know are
	/// logged and left unanswered.
	/// </summary>
	public class GameServer
	{
		#region Types

		/// <summary>A signed-in client: its account, its connection, where it is, whose presence it follows.</summary>
		private class Client
		{
			public Account Account;
			public NetworkStream Stream;
			public readonly SoldeLix Model = new SoldeLix();
			public bool InLobby;
			public readonly HashSet<int> Watched = new HashSet<int>();
			public long ShownGame;
		}

		/// <summary>A game: its report (seats, status, turn, data), password, chat, clocks and who confirmed its outcome.</summary>
		private class Game
		{
			public StatusReport Report;
			public string Password;
			public readonly List<ChatHistoryEntry> Chat = new List<ChatHistoryEntry>();
			public readonly Dictionary<int, long> Clocks = new Dictionary<int, long>();
			public DateTime TurnStart = DateTime.UtcNow;
			public readonly HashSet<int> Confirmed = new HashSet<int>();
		}

		#endregion

		#region Fields

		private const int CHAT_HISTORY = 50;

		private readonly Accounts m_Accounts;
		private readonly TcpListener m_Listener;
		private readonly object m_Lock = new object();
		private readonly Dictionary<int, Client> m_Clients = new Dictionary<int, Client>();
		private readonly List<ChatHistoryEntry> m_LobbyChat = new List<ChatHistoryEntry>();
		private readonly Dictionary<long, Game> m_Games = new Dictionary<long, Game>();
		private readonly List<TcpClient> m_Connections = new List<TcpClient>();
		private long m_LastGameId;

		#endregion

		public GameServer(Accounts aAccounts, int aPort)
		{
			m_Accounts = aAccounts;
			m_Listener = new TcpListener(IPAddress.Loopback, aPort);
		}

		public void Start()
		{
			m_Listener.Start();
			Thread lThread = new Thread(Accept) { IsBackground = true, Name = "GameServer" };
			lThread.Start();
		}

		/// <summary>Stops listening and drops every connection, so no thread of the server goes on.</summary>
		public void Stop()
		{
			m_Listener.Stop();
			lock (m_Lock)
			{
				m_Connections.ForEach(c => c.Close());
			}
		}

		private void Accept()
		{
			while (true)
			{
				TcpClient lClient;
				try
				{
					lClient = m_Listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				lock (m_Lock)
				{
					m_Connections.Add(lClient);
				}
				Thread lThread = new Thread(() => Serve(lClient)) { IsBackground = true, Name = "GameServer client" };
				lThread.Start();
			}
		}

		/// <summary>
		/// Answers one client's requests until it goes away, then tells the others it left.
		/// </summary>
		private void Serve(TcpClient aClient)
		{
			Client lClient = new Client { Stream = aClient.GetStream() };
			using (aClient)
			{
				try
				{
					object lRequest;
					while ((lRequest = ServerConnection.ReadMessage(lClient.Stream, lClient.Model)) != null)
					{
						lock (m_Lock)
						{
							Handle(lClient, lRequest);
						}
					}
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + e.Message);
				}
			}
			lock (m_Lock)
			{
				m_Connections.Remove(aClient);
				Client lCurrent;
				if (lClient.Account != null && m_Clients.TryGetValue(lClient.Account.UserId, out lCurrent) && lCurrent == lClient)
				{
					m_Clients.Remove(lClient.Account.UserId);
					if (lClient.InLobby)
					{
						SendLobbyPlayers();
					}
					SendPresence(lClient.Account.UserId);
				}
			}
		}

		#region Requests

		private void Handle(Client aClient, object aRequest)
		{
			if (aClient.Account == null)
			{
				if (aRequest is AsyncAuthRequest lAuth)
				{
					OpenSession(aClient, lAuth);
				}
				else
				{
					Console.WriteLine("GameServer: " + aRequest.GetType().Name + " before a session, not handled");
				}
				return;
			}
			Account lAccount = aClient.Account;
			switch (aRequest)
			{
				case AskServerStatisticsRequest _:
					Send(aClient, new ServerStatisticsRequest { players = m_Clients.Count, hosted_games = m_Games.Values.Count(g => g.Report.status != GameStatus.WAITING) });
					break;
				case EnterLobbyRequest _:
					aClient.InLobby = true;
					Send(aClient, new LobbyEnteredRequest());
					Send(aClient, LobbyGames());
					SendLobbyPlayers();
					break;
				case ExitLobbyRequest _:
					aClient.InLobby = false;
					Send(aClient, new LobbyExitedRequest());
					SendLobbyPlayers();
					break;
				case AskPlayerInfoRequest r:
					Send(aClient, new LobbyPlayerInfoRequest { player = PlayerOf(m_Accounts.ById(r.w_w_w_id), r.w_w_w_id) });
					break;
				case WhatsNewPussycatRequest _:
					SendReports(aClient);
					break;
				case SubscribePresenceServiceRequest _:
					break;
				case RegisterPresenceRequest r:
					aClient.Watched.UnionWith(r.players);
					AsyncBuddyPresencePartialUpdateRequest lPresence = new AsyncBuddyPresencePartialUpdateRequest();
					foreach (int lId in r.players)
					{
						(m_Clients.ContainsKey(lId) ? lPresence.present : lPresence.absent).Add(lId);
					}
					Send(aClient, lPresence);
					break;
				case AsyncBuddyListRequest _:
					Send(aClient, new AsyncBuddyListContentRequest { buddies = new AsyncBuddyList { player = Players(lAccount.Buddies) } });
					break;
				case AsyncIgnoreListRequest _:
					Send(aClient, new AsyncIgnoreListContentRequest { ignores = new AsyncIgnoreList { player = Players(lAccount.Ignored) } });
					break;
				case AsyncBuddyManagementRequest r:
					if (ChangeList(lAccount.Buddies, r.w_w_w_id, r.operation == AsyncBuddyManagementRequest.Operation.Add))
					{
						Send(aClient, r.operation == AsyncBuddyManagementRequest.Operation.Add
							? (object)new AsyncBuddyAddedRequest { added_buddy = PlayerOf(m_Accounts.ById(r.w_w_w_id), r.w_w_w_id) }
							: new AsyncBuddyRemovedRequest { removed_buddy = new AsyncBuddy { player_id = r.w_w_w_id } });
					}
					break;
				case AsyncIgnoreManagementRequest r:
					if (ChangeList(lAccount.Ignored, r.w_w_w_id, r.operation == AsyncIgnoreManagementRequest.Operation.Add))
					{
						Send(aClient, r.operation == AsyncIgnoreManagementRequest.Operation.Add
							? (object)new AsyncIgnoreAddedRequest { added_ignore = PlayerOf(m_Accounts.ById(r.w_w_w_id), r.w_w_w_id) }
							: new AsyncIgnoreRemovedRequest { removed_ignore = new AsyncIgnore { player_id = r.w_w_w_id } });
					}
					break;
				case MulticastChatRequest r:
					Chat(aClient, r);
					break;
				case GetChatHistoryRequest r:
					Game lChatGame;
					List<ChatHistoryEntry> lHistory = r.game_id == 0 ? m_LobbyChat : m_Games.TryGetValue(r.game_id, out lChatGame) ? lChatGame.Chat : new List<ChatHistoryEntry>();
					Send(aClient, new ClientChatHistoryRequest { entry = lHistory.ToList() });
					break;
				default:
					if (!HandleGame(aClient, aRequest))
					{
						Console.WriteLine("GameServer: " + aRequest.GetType().Name + " not handled");
					}
					break;
			}
		}

		/// <summary>
		/// Opens the session of the account whose token the client shows; an older session of that
		/// account is told that this one replaced it.
		/// </summary>
		private void OpenSession(Client aClient, AsyncAuthRequest aAuth)
		{
			Account lAccount = m_Accounts.ByToken(aAuth.token);
			if (lAccount == null || lAccount.UserId != aAuth.w_w_w_id)
			{
				Send(aClient, new AsyncConnectionErrorRequest());
				return;
			}
			Client lOlder;
			if (m_Clients.TryGetValue(lAccount.UserId, out lOlder))
			{
				Send(lOlder, new ErrorRequest { code = ErrorCode.DuplicateSession, msg = "Signed in elsewhere" });
			}
			aClient.Account = lAccount;
			m_Clients[lAccount.UserId] = aClient;
			Send(aClient, new AsyncConnectedRequest { session = new Session(), player = PlayerOf(lAccount, lAccount.UserId) });
			SendPresence(lAccount.UserId);
		}

		/// <summary>
		/// Adds (or removes) an account id to a list of the account's; false if there was nothing to change.
		/// </summary>
		private bool ChangeList(List<int> aList, int aId, bool aAdd)
		{
			if (aAdd == aList.Contains(aId) || (aAdd && m_Accounts.ById(aId) == null))
			{
				return false;
			}
			m_Accounts.Change(() =>
			{
				if (aAdd)
				{
					aList.Add(aId);
				}
				else
				{
					aList.Remove(aId);
				}
			});
			return true;
		}

		/// <summary>
		/// A chat line: to the main lobby (sender known by account id) or to a game's seats (by
		/// seat id), each time with the sender's own copy, and kept for the history.
		/// </summary>
		private void Chat(Client aClient, MulticastChatRequest aChat)
		{
			com.zenmerix.Player lSender = PlayerOf(aClient.Account, aClient.Account.UserId);
			List<ChatHistoryEntry> lHistory = m_LobbyChat;
			IEnumerable<Client> lReceivers = m_Clients.Values.Where(c => c.InLobby || c == aClient);
			if (aChat.game_id != 0)
			{
				Game lGame;
				com.zenmerix.Player lSeat = m_Games.TryGetValue(aChat.game_id, out lGame) ? SeatOf(lGame, aClient.Account.UserId) : null;
				if (lSeat == null)
				{
					return;
				}
				lSender = lSeat;
				lHistory = lGame.Chat;
				lReceivers = SeatedClients(lGame);
			}
			lHistory.Add(new ChatHistoryEntry { from = lSender.name, player_id = lSender.id, text = aChat.text, timestamp = TimeUtility.GetCurrentUnixEpochTime() });
			if (lHistory.Count > CHAT_HISTORY)
			{
				lHistory.RemoveAt(0);
			}
			foreach (Client lReceiver in lReceivers.ToList())
			{
				Send(lReceiver, new ClientChatRequest { sender = lSender, text = aChat.text });
			}
		}

		#endregion

		#region Games

		/// <summary>
		/// The requests about games: their rooms, invitations, turns and data. False if aRequest is
		/// none of them.
		/// </summary>
		private bool HandleGame(Client aClient, object aRequest)
		{
			int lUserId = aClient.Account.UserId;
			switch (aRequest)
			{
				case LobbyCreateGameRequest r:
				{
					Game lGame = NewGame(r.configuration, GameStatus.WAITING, new[] { lUserId });
					lGame.Password = r.password ?? string.Empty;
					Send(aClient, new LobbyGameCreatedRequest { game = Details(lGame) });
					SendLobbyGames();
					return true;
				}
				case LobbyJoinGameRequest r:
				{
					Game lGame;
					m_Games.TryGetValue(r.game_id, out lGame);
					if (lGame != null && lGame.Report.invitation != null && lGame.Report.status == GameStatus.Ready && SeatOf(lGame, lUserId) != null)
					{
						// An invitation game, all accepted, starts when one of its players comes in:
						// each player is seated in it as if it had come in itself.
						foreach (Client lSeated in SeatedClients(lGame))
						{
							Send(lSeated, new LobbyNewPlayerRequest { game = Details(lGame), joining_player = lSeated.Account.UserId });
						}
						StartGame(lGame);
						return true;
					}
					LobbyJoinDeniedRequest.JoinError? lDenied =
						lGame == null || lGame.Report.status != GameStatus.WAITING ? LobbyJoinDeniedRequest.JoinError.NoSuchGame
						: lGame.Report.players.Count >= lGame.Report.configuration.max_players ? LobbyJoinDeniedRequest.JoinError.GameFull
						: lGame.Password != (r.password ?? string.Empty) ? LobbyJoinDeniedRequest.JoinError.WrongPassword
						: (LobbyJoinDeniedRequest.JoinError?)null;
					if (lDenied != null)
					{
						Send(aClient, new LobbyJoinDeniedRequest { cause = lDenied.Value });
						return true;
					}
					if (SeatOf(lGame, lUserId) == null)
					{
						lGame.Report.players.Add(Seat(aClient.Account, lGame.Report.players.Count + 1));
					}
					foreach (Client lSeated in SeatedClients(lGame))
					{
						Send(lSeated, new LobbyNewPlayerRequest { game = Details(lGame), joining_player = lUserId });
					}
					if (lGame.Report.players.Count == lGame.Report.configuration.max_players)
					{
						StartGame(lGame);
					}
					SendLobbyGames();
					return true;
				}
				case LobbyLeaveGameRequest r:
				{
					Game lGame;
					com.zenmerix.Player lSeat = m_Games.TryGetValue(r.game_id, out lGame) ? SeatOf(lGame, lUserId) : null;
					if (lSeat == null || lGame.Report.status != GameStatus.WAITING)
					{
						return true;
					}
					foreach (Client lSeated in SeatedClients(lGame))
					{
						Send(lSeated, new LobbyPlayerLeftGameRequest { leaving_player = lSeat });
					}
					lGame.Report.players.Remove(lSeat);
					if (lGame.Report.players.Count == 0)
					{
						m_Games.Remove(lGame.Report.game_id);
					}
					SendLobbyGames();
					return true;
				}
				case EngageGameWithFriendsRequest r:
				{
					Game lGame = NewGame(r.configuration, GameStatus.Invitation, new[] { lUserId }.Concat(r.invited.Where(id => id != lUserId && m_Accounts.ById(id) != null)));
					lGame.Report.invitation = new InvitationDetails();
					foreach (com.zenmerix.Player lSeat in lGame.Report.players)
					{
						lGame.Report.invitation.confirmation.Add(new InvitationDetails.Confirmation { player_id = lSeat.id, accepted = lSeat.w_w_w_id == lUserId });
					}
					foreach (Client lSeated in SeatedClients(lGame))
					{
						Send(lSeated, new GameCreatedRequest { details = Details(lGame), invited_by = 1, local_player_id = SeatOf(lGame, lSeated.Account.UserId).id });
					}
					return true;
				}
				case AnswerInvitationRequest r:
				{
					Game lGame;
					com.zenmerix.Player lSeat = m_Games.TryGetValue(r.game_id, out lGame) ? SeatOf(lGame, lUserId) : null;
					if (lSeat == null || lGame.Report.status != GameStatus.Invitation)
					{
						Send(aClient, new ErrorRequest { code = ErrorCode.NoSuchMatch, msg = "No such invitation" });
						return true;
					}
					if (!r.accept)
					{
						m_Games.Remove(r.game_id);
					}
					else
					{
						// A seat that accepted waits (Ready) in the game's private lobby, and the game
						// does once all accepted; their reports say so before the answer comes.
						lGame.Report.invitation.confirmation.First(c => c.player_id == lSeat.id).accepted = true;
						if (lGame.Report.invitation.confirmation.All(c => c.accepted))
						{
							lGame.Report.status = GameStatus.Ready;
						}
						foreach (Client lSeated in SeatedClients(lGame))
						{
							SendReports(lSeated);
						}
					}
					// A refusal cancels the game for the others; an acceptance comes back to its sender too.
					foreach (Client lSeated in SeatedClients(lGame).Where(c => r.accept || c != aClient))
					{
						Send(lSeated, new InvitationAnsweredRequest { game_id = r.game_id, accept = r.accept, invitee = lSeat });
					}
					return true;
				}
				case SwitchedToGameRequest r:
					aClient.ShownGame = r.game_id;
					SendGamePresence(r.game_id);
					return true;
				case ResumeSyncGameRequest _:
				case LeaveSyncGameRequest _:
					return true;
				case GetClocksRequest r:
				{
					Game lGame;
					if (m_Games.TryGetValue(r.game_id, out lGame))
					{
						ClocksStatusRequest lClocks = new ClocksStatusRequest();
						foreach (KeyValuePair<int, long> lClock in lGame.Clocks)
						{
							long lRemaining = lClock.Value - (lGame.Report.turn_id == lClock.Key ? (long)(DateTime.UtcNow - lGame.TurnStart).TotalMilliseconds : 0);
							lClocks.clock.Add(new StatusReport.PlayerClock { player_id = lClock.Key, clock = new GameClock { remaining = lRemaining } });
						}
						Send(aClient, lClocks);
					}
					return true;
				}
				case MulticastDataRequest r:
				{
					Game lGame;
					if (m_Games.TryGetValue(r.game_id, out lGame))
					{
						foreach (Client lSeated in SeatedClients(lGame).Where(c => r.receivers.Contains(SeatOf(lGame, c.Account.UserId).id)))
						{
							Send(lSeated, new ClientDataRequest { game_id = r.game_id, data = r.data });
						}
					}
					return true;
				}
				case CommitActionRequest r:
				{
					Game lGame;
					if (!m_Games.TryGetValue(r.game_id, out lGame) || lGame.Report.turn_id != r.player_id)
					{
						Send(aClient, new ErrorRequest { code = ErrorCode.NotYourTurn, msg = "Not your turn", turn_index = lGame == null ? 0 : lGame.Report.turn_index });
						return true;
					}
					// The committed turn ends: its player's clock stops and the first of the next
					// players has the next turn.
					lGame.Clocks[r.player_id] -= (long)(DateTime.UtcNow - lGame.TurnStart).TotalMilliseconds;
					lGame.TurnStart = DateTime.UtcNow;
					lGame.Report.data = r.data;
					lGame.Report.turn_index++;
					lGame.Report.next_player_ids = r.next_player_ids.ToList();
					lGame.Report.turn_id = r.next_player_ids.FirstOrDefault();
					Send(aClient, new ActionCommitedRequest { game_id = r.game_id });
					foreach (Client lSeated in SeatedClients(lGame))
					{
						if (SeatOf(lGame, lSeated.Account.UserId).id == lGame.Report.turn_id)
						{
							Send(lSeated, new ActionRequiredRequest { game_id = r.game_id, next_player_ids = r.next_player_ids });
						}
						SendReports(lSeated);
					}
					return true;
				}
				case GameForfeitRequest r:
				{
					Game lGame;
					com.zenmerix.Player lSeat = m_Games.TryGetValue(r.game_id, out lGame) ? SeatOf(lGame, lUserId) : null;
					if (lSeat != null && !lGame.Report.forfeiters.Contains(lSeat.id))
					{
						lGame.Report.forfeiters.Add(lSeat.id);
						foreach (Client lSeated in SeatedClients(lGame))
						{
							Send(lSeated, new GameForfeitedRequest { game_id = r.game_id, player_id = lSeat.id });
						}
					}
					return true;
				}
				case GameOverRequest r:
				{
					Game lGame;
					if (m_Games.TryGetValue(r.game_id, out lGame) && lGame.Report.status != GameStatus.Endgame)
					{
						lGame.Report.status = GameStatus.Endgame;
						lGame.Report.data = r.data;
						m_Accounts.Change(() =>
						{
							foreach (com.zenmerix.Player lSeat in lGame.Report.players)
							{
								m_Accounts.ById(lSeat.w_w_w_id).NbGames++;
							}
						});
						foreach (Client lSeated in SeatedClients(lGame))
						{
							Send(lSeated, new GameOutcomeRequest { game_id = r.game_id });
						}
					}
					return true;
				}
				case GameOutcomeConfirmationRequest r:
				{
					Game lGame;
					if (m_Games.TryGetValue(r.game_id, out lGame) && SeatOf(lGame, lUserId) != null)
					{
						lGame.Confirmed.Add(lUserId);
						if (lGame.Confirmed.Count == lGame.Report.players.Count)
						{
							m_Games.Remove(r.game_id);
						}
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A new game of these accounts, seated in this order (seat ids from 1).
		/// </summary>
		private Game NewGame(GameConfiguration aConfiguration, GameStatus aStatus, IEnumerable<int> aSeated)
		{
			Game lGame = new Game { Report = new StatusReport { game_id = ++m_LastGameId, configuration = aConfiguration, status = aStatus, game_created_at = TimeUtility.GetCurrentUnixEpochTime() } };
			foreach (int lUserId in aSeated)
			{
				lGame.Report.players.Add(Seat(m_Accounts.ById(lUserId), lGame.Report.players.Count + 1));
			}
			m_Games[lGame.Report.game_id] = lGame;
			return lGame;
		}

		/// <summary>
		/// A game starts: its first turn (turns counted from one, each commit ends one) is the
		/// configuration's first player's, each seat with the configuration's time (seconds) on
		/// its clock.
		/// </summary>
		private static void Begin(Game aGame)
		{
			aGame.Report.status = GameStatus.GameStarted;
			aGame.Report.turn_index = 1;
			aGame.Report.turn_id = aGame.Report.configuration.first_player;
			aGame.Report.next_player_ids = new List<int> { aGame.Report.configuration.first_player };
			aGame.TurnStart = DateTime.UtcNow;
			foreach (com.zenmerix.Player lSeat in aGame.Report.players)
			{
				aGame.Clocks[lSeat.id] = aGame.Report.configuration.timeout * 1000L;
			}
		}

		/// <summary>
		/// A full lobby game starts, and each seat is told with its own seat id.
		/// </summary>
		private void StartGame(Game aGame)
		{
			Begin(aGame);
			foreach (Client lSeated in SeatedClients(aGame))
			{
				Send(lSeated, new GameCreatedRequest { details = Details(aGame), local_player_id = SeatOf(aGame, lSeated.Account.UserId).id });
			}
		}

		/// <summary>
		/// The reports of the games aClient's account sits at, other than those still filling in the
		/// main lobby, with whose turn it is; an invitation its seat accepted reads Ready.
		/// </summary>
		private void SendReports(Client aClient)
		{
			GameStatusReportRequest lReports = new GameStatusReportRequest();
			foreach (Game lGame in m_Games.Values.Where(g => g.Report.status != GameStatus.WAITING || g.Report.invitation != null))
			{
				com.zenmerix.Player lSeat = SeatOf(lGame, aClient.Account.UserId);
				if (lSeat == null)
				{
					continue;
				}
				StatusReport lReport = lGame.Report;
				lReports.reports.Add(new StatusReport
				{
					game_id = lReport.game_id, configuration = lReport.configuration, players = lReport.players, turn_index = lReport.turn_index, turn_id = lReport.turn_id,
					status = lReport.status == GameStatus.Invitation && lReport.invitation.confirmation.Any(c => c.player_id == lSeat.id && c.accepted) ? GameStatus.Ready : lReport.status,
					next_player_ids = lReport.next_player_ids, forfeiters = lReport.forfeiters, data = lReport.data, invitation = lReport.invitation, game_created_at = lReport.game_created_at,
				});
			}
			Send(aClient, lReports);
		}

		private GameDetails Details(Game aGame)
		{
			return new GameDetails { game_id = aGame.Report.game_id, configuration = aGame.Report.configuration, players = aGame.Report.players.ToList() };
		}

		private com.zenmerix.Player Seat(Account aAccount, int aSeatId)
		{
			com.zenmerix.Player lSeat = PlayerOf(aAccount, aAccount.UserId);
			lSeat.id = aSeatId;
			return lSeat;
		}

		private static com.zenmerix.Player SeatOf(Game aGame, int aUserId)
		{
			return aGame.Report.players.FirstOrDefault(p => p.w_w_w_id == aUserId);
		}

		private List<Client> SeatedClients(Game aGame)
		{
			return m_Clients.Values.Where(c => SeatOf(aGame, c.Account.UserId) != null).ToList();
		}

		#endregion

		#region What others are told

		/// <summary>The games filling in the lobby (invitation games wait apart).</summary>
		private GameList LobbyGames()
		{
			GameList lList = new GameList();
			lList.games.AddRange(m_Games.Values.Where(g => g.Report.status == GameStatus.WAITING && g.Report.invitation == null).Select(Details));
			return lList;
		}

		private void SendLobbyGames()
		{
			foreach (Client lClient in m_Clients.Values.Where(c => c.InLobby).ToList())
			{
				Send(lClient, LobbyGames());
			}
		}

		/// <summary>The players in the main lobby, to each of them.</summary>
		private void SendLobbyPlayers()
		{
			LobbyPlayerListRequest lList = new LobbyPlayerListRequest();
			lList.players.AddRange(m_Clients.Values.Where(c => c.InLobby).Select(c => new SmallPlayer { w_w_w_id = c.Account.UserId, name = c.Account.LoginName }));
			foreach (Client lClient in m_Clients.Values.Where(c => c.InLobby).ToList())
			{
				Send(lClient, lList);
			}
		}

		/// <summary>An account came or went: those following its presence are told.</summary>
		private void SendPresence(int aUserId)
		{
			AsyncBuddyPresencePartialUpdateRequest lUpdate = new AsyncBuddyPresencePartialUpdateRequest();
			(m_Clients.ContainsKey(aUserId) ? lUpdate.present : lUpdate.absent).Add(aUserId);
			foreach (Client lClient in m_Clients.Values.Where(c => c.Watched.Contains(aUserId)).ToList())
			{
				Send(lClient, lUpdate);
			}
			foreach (Game lGame in m_Games.Values.Where(g => SeatOf(g, aUserId) != null).ToList())
			{
				SendGamePresence(lGame.Report.game_id);
			}
		}

		/// <summary>The seats of a game that are away, signed in, or showing the game, to its seats.</summary>
		private void SendGamePresence(long aGameId)
		{
			Game lGame;
			if (aGameId == 0 || !m_Games.TryGetValue(aGameId, out lGame))
			{
				return;
			}
			PlayerPresenceUpdateRequest lUpdate = new PlayerPresenceUpdateRequest();
			foreach (com.zenmerix.Player lSeat in lGame.Report.players)
			{
				Client lClient;
				(!m_Clients.TryGetValue(lSeat.w_w_w_id, out lClient) ? lUpdate.absent : lClient.ShownGame == aGameId ? lUpdate.in_game : lUpdate.present).Add(lSeat.id);
			}
			foreach (Client lSeated in SeatedClients(lGame))
			{
				Send(lSeated, lUpdate);
			}
		}

		private List<com.zenmerix.Player> Players(List<int> aUserIds)
		{
			return aUserIds.Select(id => PlayerOf(m_Accounts.ById(id), id)).Where(p => p != null).ToList();
		}

		/// <summary>An account as the protocol shows it (its id is the account id); null for none.</summary>
		private static com.zenmerix.Player PlayerOf(Account aAccount, int aUserId)
		{
			return aAccount == null ? null : new com.zenmerix.Player { id = aUserId, w_w_w_id = aUserId, name = aAccount.LoginName, karma = aAccount.Karma, avatar = new com.zenmerix.Avatar { image = aAccount.Avatar } };
		}

		/// <summary>
		/// Writes a message to a client; one whose connection failed is left to its reader's end.
		/// </summary>
		private static void Send(Client aClient, object aMessage)
		{
			try
			{
				lock (aClient.Stream)
				{
					ServerConnection.WriteMessage(aClient.Stream, aClient.Model, aMessage);
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: " + aMessage.GetType().Name + " not sent: " + e.Message);
			}
		}

		#endregion
	}
}
