using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using ProtoBuf.Meta;

using RentaBex.Common.Plugin.Domain.Data;
using RentaBex.PlayReal.Plugin.Domain.Message;

using com.zenmerix.async;

using UnityEngine;

using ScoreTuple = RentaBex.Common.Plugin.Utils.Tuple<int, int>;

namespace RentaBex.PlayReal.Plugin.Network
{
	/// <summary>
	/// The game server's client. It speaks TCP to the host and port of the NetworkParameters it is
	/// given; each message is one frame (see WriteMessage) holding a protocol object written by the
	/// SoldeLix model. A reader thread queues what arrives, and Update, called each frame on the
	/// main thread, raises the matching event there, so the handlers never run on another thread.
	/// </summary>
	public class ServerConnection
	{
		#region Events

		/// <summary>
		/// Raised (on the main thread) when a connection attempt fails, e.g. when no server listens.
		/// </summary>
		public static event Action<Exception> ConnectionFailed;

		public event Action ConnectedToServerEvent;
		public event Action DisconnectedFromServerEvent;
		public event Action<AsyncConnectedRequest> AsyncConnectedEvent;
		public event Action<AsyncConnectionErrorRequest> AsyncConnectionErrorEvent;
		public event Action<ErrorRequest> ErrorEvent;
		public event Action<ServerStatisticsRequest> ServerStatisticsEvent;
		public event Action<LobbyEnteredRequest> LobbyEnteredEvent;
		public event Action<LobbyExitedRequest> LobbyExitedEvent;
		public event Action<List<SmallPlayer>> LobbyPlayerListEvent;
		public event Action<LobbyPlayerInfoRequest> LobbyPlayerInfoEvent;
		public event Action<GameList> LobbyGameListEvent;
		public event Action<List<StatusReport>> GameStatusReportAllEvent;
		public event Action<LobbyGameCreatedRequest> LobbyGameCreatedEvent;
		public event Action<LobbyNewPlayerRequest> LobbyNewPlayerEvent;
		public event Action<LobbyJoinDeniedRequest> LobbyJoinDeniedEvent;
		public event Action<LobbyPlayerLeftGameRequest> LobbyPlayerLeftGameEvent;
		public event Action<GameCreatedRequest> GameCreatedEvent;
		public event Action<InvitationAnsweredRequest> InvitationAnsweredEvent;
		public event Action<ActionCommitedRequest> ActionCommitedEvent;
		public event Action<ActionRequiredRequest> ActionRequiredEvent;
		public event Action<ClientDataRequest> ClientDataEvent;
		public event Action<PlayerTimeoutRequest> PlayerTimeoutEvent;
		public event Action<PlayerReplacedRequest> PlayerReplacedEvent;
		public event Action<PlayerPresenceUpdateRequest> PlayerPresenceUpdatedEvent;
		public event Action<ClocksStatusRequest> ClocksStatusEvent;
		public event Action<GameForfeitedRequest> GameForfeitedEvent;
		public event Action<GameOutcomeRequest> GameOutcomeEvent;
		public event Action<GameAbortedRequest> GameAbortedEvent;
		public event Action<ClientChatRequest> ClientChatEvent;
		public event Action<ClientChatHistoryRequest> ClientChatHistoryEvent;
		public event Action<ClientChatBlockedRequest> ClientChatBlockedEvent;
		public event Action<AsyncBuddyListContentRequest> AsyncBuddyListContentEvent;
		public event Action<AsyncBuddyAddedRequest> AsyncBuddyAddedEvent;
		public event Action<AsyncBuddyRemovedRequest> AsyncBuddyRemovedEvent;
		public event Action<AsyncIgnoreListContentRequest> AsyncIgnoreListContentEvent;
		public event Action<AsyncIgnoreAddedRequest> AsyncIgnoreAddedEvent;
		public event Action<AsyncIgnoreRemovedRequest> AsyncIgnoreRemovedEvent;
		public event Action<AsyncBuddyPresencePartialUpdateRequest> AsyncBuddyPresencePartialUpdateEvent;

		#endregion

		#region Fields

		private readonly NetworkParameters m_Parameters;
		private readonly object m_Lock = new object();
		private readonly Queue<Action> m_Received = new Queue<Action>();
		private TcpClient m_Client;
		private NetworkStream m_Stream;

		/// <summary>
		/// Counts the connections opened; a reader thread of an older one posts nothing more.
		/// </summary>
		private int m_Generation;

		#endregion

		#region Construction and state

		public ServerConnection(NetworkParameters aParameters)
		{
			m_Parameters = aParameters;
			GameDataModel = new SoldeLix();
			ConnectionState = ConnectionState.NotInitialized;
		}

		/// <summary>
		/// The model that writes and reads the protocol's messages and the game data they carry.
		/// </summary>
		public TypeModel GameDataModel { get; private set; }

		public ConnectionState ConnectionState { get; private set; }

		#endregion

		#region Connection

		/// <summary>
		/// Opens the connection on a worker thread; ConnectedToServerEvent or ConnectionFailed
		/// follows from Update. Does nothing while connected or connecting.
		/// </summary>
		public void Connect()
		{
			if (ConnectionState >= ConnectionState.WaitingConnection)
			{
				return;
			}
			ConnectionState = ConnectionState.WaitingConnection;
			int lGeneration;
			lock (m_Lock)
			{
				lGeneration = ++m_Generation;
			}
			string lHost = m_Parameters.Host;
			int lPort = m_Parameters.GameServerPort;
			Thread lReader = new Thread(() => Run(lGeneration, lHost, lPort));
			lReader.IsBackground = true;
			lReader.Name = "ServerConnection reader";
			lReader.Start();
		}

		/// <summary>
		/// Closes the connection, if any, and opens a new one.
		/// </summary>
		public void Reconnect()
		{
			Close();
			ConnectionState = ConnectionState.NotConnected;
			Connect();
		}

		/// <summary>
		/// Closes the connection. If one was open or opening, DisconnectedFromServerEvent is raised
		/// at once, so listeners that are removed right after still hear of it.
		/// </summary>
		public void Disconnect()
		{
			bool lWasOpen = Close();
			bool lWasConnecting = ConnectionState >= ConnectionState.WaitingConnection;
			ConnectionState = ConnectionState.NotConnected;
			if ((lWasOpen || lWasConnecting) && DisconnectedFromServerEvent != null)
			{
				DisconnectedFromServerEvent();
			}
		}

		/// <summary>
		/// Raises, on the calling (main) thread, the events of the messages received since the last
		/// call. The handler calls it every frame.
		/// </summary>
		public void Update()
		{
			while (true)
			{
				Action lAction;
				lock (m_Lock)
				{
					if (m_Received.Count == 0)
					{
						return;
					}
					lAction = m_Received.Dequeue();
				}
				try
				{
					lAction();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		/// <summary>
		/// Drops the socket and what it queued; true if a socket was open.
		/// </summary>
		private bool Close()
		{
			lock (m_Lock)
			{
				m_Generation++;
				m_Received.Clear();
				if (m_Client == null)
				{
					return false;
				}
				m_Client.Close();
				m_Client = null;
				m_Stream = null;
				return true;
			}
		}

		/// <summary>
		/// Queues an action for Update, unless the connection it comes from was closed since.
		/// </summary>
		private void Post(int aGeneration, Action aAction)
		{
			lock (m_Lock)
			{
				if (aGeneration == m_Generation)
				{
					m_Received.Enqueue(aAction);
				}
			}
		}

		/// <summary>
		/// The reader thread: connects, then reads frames until the stream ends or fails.
		/// </summary>
		private void Run(int aGeneration, string aHost, int aPort)
		{
			TcpClient lClient = new TcpClient();
			NetworkStream lStream;
			try
			{
				lClient.NoDelay = true;
				lClient.Connect(aHost, aPort);
				lStream = lClient.GetStream();
			}
			catch (Exception e)
			{
				lClient.Close();
				Post(aGeneration, () =>
				{
					ConnectionState = ConnectionState.CantConnect;
					Debug.LogWarning("Game server " + aHost + ":" + aPort + " unreachable: " + e.Message);
					if (ConnectionFailed != null)
					{
						ConnectionFailed(e);
					}
				});
				return;
			}
			lock (m_Lock)
			{
				if (aGeneration != m_Generation)
				{
					lClient.Close();
					return;
				}
				m_Client = lClient;
				m_Stream = lStream;
			}
			Post(aGeneration, () =>
			{
				ConnectionState = ConnectionState.Connected;
				if (ConnectedToServerEvent != null)
				{
					ConnectedToServerEvent();
				}
			});
			try
			{
				object lMessage;
				while ((lMessage = ReadMessage(lStream, GameDataModel)) != null)
				{
					object lReceived = lMessage;
					Post(aGeneration, () => Dispatch(lReceived));
				}
			}
			catch (Exception e)
			{
				// Logged on the main thread, as every other report of this connection.
				Post(aGeneration, () => Debug.LogWarning("Game server connection lost: " + e.Message));
			}
			Post(aGeneration, () =>
			{
				Close();
				ConnectionState = ConnectionState.NotConnected;
				if (DisconnectedFromServerEvent != null)
				{
					DisconnectedFromServerEvent();
				}
			});
		}

		#endregion

		#region Framing

		/// <summary>
		/// Writes one frame: a 4-byte big-endian length of the rest, a 2-byte big-endian length of
		/// the message type's full name, that name in UTF-8, then the message as the model writes
		/// it. The name says which type to read back, as the model's keys are not public.
		/// </summary>
		public static void WriteMessage(Stream aStream, TypeModel aModel, object aMessage)
		{
			byte[] lName = Encoding.UTF8.GetBytes(aMessage.GetType().FullName);
			MemoryStream lBody = new MemoryStream();
			lBody.WriteByte((byte)(lName.Length >> 8));
			lBody.WriteByte((byte)lName.Length);
			lBody.Write(lName, 0, lName.Length);
			aModel.Serialize(lBody, aMessage);
			int lLength = (int)lBody.Length;
			byte[] lFrame = new byte[4 + lLength];
			lFrame[0] = (byte)(lLength >> 24);
			lFrame[1] = (byte)(lLength >> 16);
			lFrame[2] = (byte)(lLength >> 8);
			lFrame[3] = (byte)lLength;
			Array.Copy(lBody.GetBuffer(), 0, lFrame, 4, lLength);
			aStream.Write(lFrame, 0, lFrame.Length);
			aStream.Flush();
		}

		/// <summary>
		/// Reads one frame written by WriteMessage; null when the stream ended before a frame
		/// began. A type that this assembly does not hold is refused.
		/// </summary>
		public static object ReadMessage(Stream aStream, TypeModel aModel)
		{
			byte[] lHeader = ReadExactly(aStream, 4);
			if (lHeader == null)
			{
				return null;
			}
			int lLength = (lHeader[0] << 24) | (lHeader[1] << 16) | (lHeader[2] << 8) | lHeader[3];
			byte[] lBody = ReadExactly(aStream, lLength);
			if (lBody == null || lLength < 2)
			{
				throw new EndOfStreamException("Truncated frame");
			}
			int lNameLength = (lBody[0] << 8) | lBody[1];
			string lName = Encoding.UTF8.GetString(lBody, 2, lNameLength);
			Type lType = typeof(ServerConnection).Assembly.GetType(lName);
			if (lType == null)
			{
				throw new InvalidDataException("Unknown message type " + lName);
			}
			using (MemoryStream lPayload = new MemoryStream(lBody, 2 + lNameLength, lLength - 2 - lNameLength))
			{
				return aModel.Deserialize(lPayload, null, lType);
			}
		}

		/// <summary>
		/// Reads aCount bytes; null if the stream ended before the first one.
		/// </summary>
		private static byte[] ReadExactly(Stream aStream, int aCount)
		{
			byte[] lBuffer = new byte[aCount];
			int lRead = 0;
			while (lRead < aCount)
			{
				int lGot = aStream.Read(lBuffer, lRead, aCount - lRead);
				if (lGot <= 0)
				{
					if (lRead == 0)
					{
						return null;
					}
					throw new EndOfStreamException("Truncated frame");
				}
				lRead += lGot;
			}
			return lBuffer;
		}

		/// <summary>
		/// Sends a message if connected; otherwise it is dropped with a warning, as the server
		/// could not take it.
		/// </summary>
		private void Send(object aMessage)
		{
			NetworkStream lStream = m_Stream;
			if (lStream == null)
			{
				Debug.LogWarning("Not connected to the game server: " + aMessage.GetType().Name + " not sent.");
				return;
			}
			try
			{
				lock (lStream)
				{
					WriteMessage(lStream, GameDataModel, aMessage);
				}
			}
			catch (Exception e)
			{
				Debug.LogWarning("Game server send failed: " + e.Message);
			}
		}

		/// <summary>
		/// The game data the model writes for an object (a game state or a game message).
		/// </summary>
		private byte[] ToData(object aData)
		{
			using (MemoryStream lStream = new MemoryStream())
			{
				GameDataModel.Serialize(lStream, aData);
				return lStream.ToArray();
			}
		}

		#endregion

		#region Dispatch

		/// <summary>
		/// Raises the event of a received message (main thread). Session answers move the state.
		/// </summary>
		private void Dispatch(object aMessage)
		{
			switch (aMessage)
			{
				case AsyncConnectedRequest r: ConnectionState = ConnectionState.Online; AsyncConnectedEvent?.Invoke(r); break;
				case AsyncConnectionErrorRequest r: ConnectionState = ConnectionState.Connected; AsyncConnectionErrorEvent?.Invoke(r); break;
				case ErrorRequest r: ErrorEvent?.Invoke(r); break;
				case ServerStatisticsRequest r: ServerStatisticsEvent?.Invoke(r); break;
				case LobbyEnteredRequest r: LobbyEnteredEvent?.Invoke(r); break;
				case LobbyExitedRequest r: LobbyExitedEvent?.Invoke(r); break;
				case LobbyPlayerListRequest r: LobbyPlayerListEvent?.Invoke(r.players); break;
				case LobbyPlayerInfoRequest r: LobbyPlayerInfoEvent?.Invoke(r); break;
				case GameList r: LobbyGameListEvent?.Invoke(r); break;
				case GameStatusReportRequest r: GameStatusReportAllEvent?.Invoke(r.reports); break;
				case LobbyGameCreatedRequest r: LobbyGameCreatedEvent?.Invoke(r); break;
				case LobbyNewPlayerRequest r: LobbyNewPlayerEvent?.Invoke(r); break;
				case LobbyJoinDeniedRequest r: LobbyJoinDeniedEvent?.Invoke(r); break;
				case LobbyPlayerLeftGameRequest r: LobbyPlayerLeftGameEvent?.Invoke(r); break;
				case GameCreatedRequest r: GameCreatedEvent?.Invoke(r); break;
				case InvitationAnsweredRequest r: InvitationAnsweredEvent?.Invoke(r); break;
				case ActionCommitedRequest r: ActionCommitedEvent?.Invoke(r); break;
				case ActionRequiredRequest r: ActionRequiredEvent?.Invoke(r); break;
				case ClientDataRequest r: ClientDataEvent?.Invoke(r); break;
				case PlayerTimeoutRequest r: PlayerTimeoutEvent?.Invoke(r); break;
				case PlayerReplacedRequest r: PlayerReplacedEvent?.Invoke(r); break;
				case PlayerPresenceUpdateRequest r: PlayerPresenceUpdatedEvent?.Invoke(r); break;
				case ClocksStatusRequest r: ClocksStatusEvent?.Invoke(r); break;
				case GameForfeitedRequest r: GameForfeitedEvent?.Invoke(r); break;
				case GameOutcomeRequest r: GameOutcomeEvent?.Invoke(r); break;
				case GameAbortedRequest r: GameAbortedEvent?.Invoke(r); break;
				case ClientChatRequest r: ClientChatEvent?.Invoke(r); break;
				case ClientChatHistoryRequest r: ClientChatHistoryEvent?.Invoke(r); break;
				case ClientChatBlockedRequest r: ClientChatBlockedEvent?.Invoke(r); break;
				case AsyncBuddyListContentRequest r: AsyncBuddyListContentEvent?.Invoke(r); break;
				case AsyncBuddyAddedRequest r: AsyncBuddyAddedEvent?.Invoke(r); break;
				case AsyncBuddyRemovedRequest r: AsyncBuddyRemovedEvent?.Invoke(r); break;
				case AsyncIgnoreListContentRequest r: AsyncIgnoreListContentEvent?.Invoke(r); break;
				case AsyncIgnoreAddedRequest r: AsyncIgnoreAddedEvent?.Invoke(r); break;
				case AsyncIgnoreRemovedRequest r: AsyncIgnoreRemovedEvent?.Invoke(r); break;
				case AsyncBuddyPresencePartialUpdateRequest r: AsyncBuddyPresencePartialUpdateEvent?.Invoke(r); break;
				default: Debug.LogWarning("Unhandled game server message " + aMessage.GetType().Name); break;
			}
		}

		#endregion

		#region Session and lobby requests

		/// <summary>
		/// Opens the session with the sign-in token of the REST login (the OAuth gate's).
		/// </summary>
		public void AuthenticateUser()
		{
			TorsaNix.OAuth2.OAuthGate lGate = TorsaNix.Foundation.CoreApplication.Instance.OAuthGate;
			ConnectionState = ConnectionState.WaitingAuthentication;
			Send(new AsyncAuthRequest { w_w_w_id = lGate.UserId, token = lGate.AccessToken });
		}

		public void AskServerStatisticsRequest(bool aSubscribe)
		{
			Send(new AskServerStatisticsRequest { subscribe = aSubscribe });
		}

		public void EnterLobbyRequest()
		{
			Send(new EnterLobbyRequest());
		}

		public void ExitLobbyRequest()
		{
			Send(new ExitLobbyRequest());
		}

		public void AskPlayerInfoRequest(int aWwwId)
		{
			Send(new AskPlayerInfoRequest { w_w_w_id = aWwwId });
		}

		/// <summary>
		/// Asks for the status reports of the player's games (answered by GameStatusReportAllEvent).
		/// </summary>
		public void WhatsNewPussycat()
		{
			Send(new WhatsNewPussycatRequest());
		}

		#endregion

		#region Game requests

		public void CreateOnlineGame(GameConfiguration aConfiguration, string aPassword)
		{
			Send(new LobbyCreateGameRequest { configuration = aConfiguration, password = aPassword });
		}

		public void CreateInvitationGame(GameConfiguration aConfiguration, List<int> aInvited)
		{
			Send(new EngageGameWithFriendsRequest { configuration = aConfiguration, invited = aInvited });
		}

		public void AcceptInvitation(long aGameId)
		{
			Send(new AnswerInvitationRequest { game_id = aGameId, accept = true });
		}

		public void DeclineInvitation(long aGameId)
		{
			Send(new AnswerInvitationRequest { game_id = aGameId, accept = false });
		}

		public void LobbyJoinGameRequest(long aGameId, string aPassword)
		{
			Send(new LobbyJoinGameRequest { game_id = aGameId, password = aPassword });
		}

		public void LobbyLeaveGameRequest(long aGameId)
		{
			Send(new LobbyLeaveGameRequest { game_id = aGameId });
		}

		public void ResumeSyncGameRequest(long aGameId)
		{
			Send(new ResumeSyncGameRequest { game_id = aGameId });
		}

		public void LeaveSyncGameRequest(long aGameId)
		{
			Send(new LeaveSyncGameRequest { game_id = aGameId });
		}

		/// <summary>
		/// Tells the server which game the client now shows; null (sent as 0) for none.
		/// </summary>
		public void SwitchedToGameRequest(long? aGameId)
		{
			Send(new SwitchedToGameRequest { game_id = aGameId ?? 0 });
		}

		/// <summary>
		/// Ends the acting player's action with the game state it left (answered by
		/// ActionCommitedEvent).
		/// </summary>
		public void CommitAction(long aGameId, int aPlayerId, List<int> aNextPlayerIds, object aGameState)
		{
			Send(new CommitActionRequest { game_id = aGameId, player_id = aPlayerId, next_player_ids = aNextPlayerIds, data = ToData(aGameState) });
		}

		/// <summary>
		/// Sends a game message to some players (seat ids); they receive it as ClientDataEvent.
		/// </summary>
		public void MultiCastDataRequest(long aGameId, List<int> aReceivers, IMessage aMessage)
		{
			Send(new MulticastDataRequest { game_id = aGameId, receivers = aReceivers, data = ToData(aMessage) });
		}

		public void GetClocksRequest(long aGameId)
		{
			Send(new GetClocksRequest { game_id = aGameId });
		}

		public void GameForfeitRequest(long aGameId)
		{
			Send(new GameForfeitRequest { game_id = aGameId });
		}

		/// <summary>
		/// Reports the end of a game: each (seat id, final score), the final game data and whether
		/// it counts for ranks.
		/// </summary>
		public void GameOverRequest<T>(long aGameId, List<ScoreTuple> aScores, T aGameData, bool aRated)
		{
			GameOverRequest lRequest = new GameOverRequest { game_id = aGameId, data = ToData(aGameData), rated = aRated };
			foreach (ScoreTuple lScore in aScores)
			{
				lRequest.scores.Add(new com.zenmerix.FinalScore { player_id = lScore.Item1, score = lScore.Item2 });
			}
			Send(lRequest);
		}

		public void GameOutcomeConfirmationRequest(long aGameId, int aPlayerId)
		{
			Send(new GameOutcomeConfirmationRequest { game_id = aGameId, player_id = aPlayerId });
		}

		#endregion

		#region Chat, friends, ignore list and presence requests

		/// <summary>
		/// Sends a chat line to a game, or to the lobby when no game id is given.
		/// </summary>
		public void MultiCastChatRequest(string aText, long aGameId = 0)
		{
			Send(new MulticastChatRequest { text = aText, game_id = aGameId });
		}

		/// <summary>
		/// Asks for the chat of a game, or of the lobby when no game id is given.
		/// </summary>
		public void GetChatHistoryRequest(long aGameId = 0)
		{
			Send(new GetChatHistoryRequest { game_id = aGameId });
		}

		public void AsyncBuddyListRequest()
		{
			Send(new AsyncBuddyListRequest());
		}

		public void AsyncIgnoreListRequest()
		{
			Send(new AsyncIgnoreListRequest());
		}

		public void AddBuddy(int aWwwId)
		{
			Send(new AsyncBuddyManagementRequest { operation = AsyncBuddyManagementRequest.Operation.Add, w_w_w_id = aWwwId });
		}

		public void RemoveBuddy(int aWwwId)
		{
			Send(new AsyncBuddyManagementRequest { operation = AsyncBuddyManagementRequest.Operation.Remove, w_w_w_id = aWwwId });
		}

		public void AddToIgnore(int aWwwId)
		{
			Send(new AsyncIgnoreManagementRequest { operation = AsyncIgnoreManagementRequest.Operation.Add, w_w_w_id = aWwwId });
		}

		public void RemoveFromIgnore(int aWwwId)
		{
			Send(new AsyncIgnoreManagementRequest { operation = AsyncIgnoreManagementRequest.Operation.Remove, w_w_w_id = aWwwId });
		}

		public void SubscribePresenceServiceRequest()
		{
			Send(new SubscribePresenceServiceRequest());
		}

		/// <summary>
		/// Asks for the presence of these players (account ids).
		/// </summary>
		public void RegisterPresenceRequest(List<int> aWwwIds)
		{
			Send(new RegisterPresenceRequest { players = aWwwIds });
		}

		#endregion
	}
}
