/*
 * Turns the events of one ServerConnection into local state and higher-level C# events for the
 * game and its UI. The constructor builds the connection, Persistence, GameInfo, the local Player
 * and the friend, ignore, lobby and invite collections, then subscribes private handlers to the
 * connection's events; Dispose disconnects and removes those handlers again. Update must run every
 * frame: it pumps the connection, advances the current player's clock, shows at most one queued
 * invite popup at a time and polls the started-game list about every five seconds.
 * Persistence.CurrentGameDetails marks the open game: most game handlers compare incoming game ids
 * with it and ignore the rest, and leaving, forfeiting or aborting clear it. Login runs Connect,
 * then OnConnectedToServer, AuthenticateUser and OnAuthenticationSuccess, which joins the main
 * lobby when no game is set, requests statistics, started games and presence, and runs the connect
 * callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using UnityEngine;

using ProtoBuf.Meta;

using RentaBex.PlayReal.Plugin.Manager.Persistence;
using RentaBex.PlayReal.Plugin.Network;
using RentaBex.Common.Plugin.Utils;
using RentaBex.PlayReal.Game.Domain.Message;
using RentaBex.PlayReal.Plugin.Domain.Message;
using RentaBex.PlayReal.Plugin.Domain.GameState;

using com.zenmerix.async;

using LorvaTor.LoggerModule;
using LorvaTor.ScreenModule;
using LorvaTor.Localization;

using ErrorCode = com.zenmerix.async.ErrorCode;
using Message = RentaBex.PlayReal.Game.Domain.Message.Message;
using Logger = LorvaTor.LoggerModule.Logger;
using IGameDetails = com.zenmerix.IGameDetails;

namespace LorvaTor.EltaVio
{
    public class ServerConnectionHandler : IDisposable
    {
        /// <summary>
        /// Holds the session, the connected player and CurrentGameDetails. A non-null
        /// CurrentGameDetails means a game is set, either a lobby game not yet started or a started
        /// one; IsInGame and IsRequestForAnotherGame both read it.
        /// </summary>
        public Persistence Persistence { get; set; }
        public ServerConnection ServerConnection { get; set; }
        public GameInfo GameInfo { get; set; }
        /// <summary>
        /// Replaced as a whole each time the lobby game list arrives, and null until the first one
        /// does.
        /// </summary>
        public List<GameDetails> GameList { get; set; }
        /// <summary>
        /// The last full status list from the server. OnStartedGameListReceived reads it as the
        /// previous list before replacing it, and CheckNewInvite scans it for invitations.
        /// </summary>
        public List<StatusReport> StartedGamesList { get; set; }
        /// <summary>
        /// The subset of StartedGamesList that passes CanConnectedPlayerJoinGame. JoinGame uses it
        /// to choose between resuming a started game and sending a lobby join.
        /// </summary>
        public List<StatusReport> StartedAndJoinableGameList { get; set; }
        /// <summary>
        /// Invitations waiting for a Yes/No popup. Entries come from the first started-game fetch
        /// and from GameCreated requests sent by another player, and CheckPendingGameInvite shows
        /// them one per popup.
        /// </summary>
        public Queue<IGameDetails> InviteGameList { get; set; }
        /// <summary>
        /// Games that had Invitation status in the previous fetch and GameStarted status in the new
        /// one. CheckStartedInviteGame offers each one in a popup.
        /// </summary>
        public Queue<IGameDetails> InviteStartedGameList { get; set; }
        
        /// <summary>
        /// Lobby players other than the local one. Entries are added only when LobbyPlayerInfo
        /// replies arrive, so the list trails the raw lobby id list.
        /// </summary>
        public List<Player> MainLobbyPlayerList { get; set; }
        public List<Player> FriendList { get; set; }
        public List<Player> IgnoreList { get; set; }
        /// <summary>
        /// Last statistics pushed by the server, null until the first ServerStatistics event.
        /// </summary>
        public ServerStatisticsRequest ServerStats { get; private set; }

        /// <summary>
        /// Set to true only in OnAuthenticationSuccess, and to false on authentication failure or
        /// disconnect. Connect, Disconnect, AuthenticateUser, JoinMainLobby, GetStartedGameList and
        /// the protected LeaveGame all check it first.
        /// </summary>
        public bool IsLoggedIn { get; set; }
        public bool IsInGameStarted { get { return _IsInGameStarted; } }

        /// <summary>
        /// Returns -1 when there is no connected player yet, so comparisons against real ids fail
        /// instead of throwing. The value changes when OnGameStart or JoinGame swap ConnectedPlayer
        /// for the game's own player record.
        /// </summary>
        public int MyWwwId { get { return Persistence == null || Persistence.ConnectedPlayer == null ? -1 : Persistence.ConnectedPlayer.w_w_w_id; } }
        public int MyLocalId { get { return Persistence == null || Persistence.ConnectedPlayer == null ? -1 : Persistence.ConnectedPlayer.id; } }

        /// <summary>
        /// Wrapper for the local user. Its DowPlayer stays null until authentication succeeds,
        /// which GetPlayerInAllList checks before matching it.
        /// </summary>
        public Player Player { get; private set; }

        /// <summary>
        /// JoinMainLobby sets this before the server confirms, so a second call does not send
        /// another enter request. OnMainLobbyExited, OnGameStart and a disconnect set it back to
        /// false.
        /// </summary>
        protected bool _IsInMainLobby;
        /// <summary>
        /// True after a started game has been entered through JoinGame or OnGameStart. LeaveGame
        /// uses it to choose between leaving a running game and leaving a lobby game.
        /// </summary>
        protected bool _IsInGameStarted;
        
        /// <summary>
        /// Holds the www id to ignore once the server confirms the friend removal that AddIgnore
        /// asked for; -1 means nothing is pending.
        /// </summary>
        private int m_PendingAddIgnoreWwwId = -1;
        /// <summary>
        /// Holds the www id to befriend once the server confirms the ignore removal that AddFriend
        /// asked for; -1 means nothing is pending.
        /// </summary>
        private int m_PendingAddFriendWwwId = -1;
		
        /// <summary>
        /// Stored by Connect and run once after authentication succeeds or fails, then cleared.
        /// </summary>
        private Action m_ConnectionCallback;

        /// <summary>
        /// Lets CheckNewInvite scan only the first started-game list received; it is set to false
        /// afterwards.
        /// </summary>
        protected bool m_InitialGameStartedFetch = true;
		/// <summary>
		/// While true, neither invite queue shows a popup. It is set when a popup opens and cleared
		/// by the popup's Yes/No paths.
		/// </summary>
		private bool m_WaitingForPopupAnswer;
		
        /// <summary>
        /// Time.time of the last started-game poll made from Update.
        /// </summary>
        private float LastWhatsNewPussycatTimestamp;
        /// <summary>
        /// Seconds between polls. With the last poll at 12.0, the next one goes out on the first
        /// frame where Time.time exceeds 17.0.
        /// </summary>
        private float NextWhatsNewPussycatTimestamp = 5f;

        public event Action LoginSuccessEvent;
        public event Action LoginFailEvent;
        /// <summary>
        /// Raised only from OnDisconnectedFromServer, after the login flags are cleared and the
        /// popup is shown.
        /// </summary>
        public event Action DisconnectedFromServer;

        public event Action GameListReceivedEvent;
        public event Action StartedGameListReceivedEvent;
        public event Action PlayerInMainLobbyListReceivedEvent;
        /// <summary>
        /// Raised after GameInfo.OnPlayerOnlineJoin has seen the player, so listeners read an
        /// updated GameInfo.
        /// </summary>
        public event Action<com.zenmerix.Player> PlayerJoinedEvent;
        public event Action<com.zenmerix.Player> PlayerLeavedEvent;
		
		/// <summary>
		/// Raised for every forfeit the server reports, before the game-id check, so listeners also
		/// see forfeits in other games.
		/// </summary>
		public event Action<GameForfeitedRequest> PlayerForfeitedEvent;
        public event Action<PlayerReplacedRequest> PlayerReplacedEvent;
        public event Action OnMainLobbyEnteredEvent;
        public event Action OnMainLobbyExitEvent;
        public event Action<GameConfigurationData> GameStartEvent;
        public event Action GameAbortedEvent;

        public event Action FriendListReceivedEvent;
        public event Action IgnoreListReceivedEvent;
        public event Action<Player> FriendAddedEvent;
        public event Action<Player> FriendRemovedEvent;
        public event Action<Player> IgnoreAddedEvent;
        public event Action<Player> IgnoreRemovedEvent;
        
        /// <summary>
        /// Raised before the outcome confirmation is sent for the open game.
        /// </summary>
        public event Action OnGameOutcomeReceived;
        /// <summary>
        /// Carries the game id of each confirmation sent, whether it came from OnGameOutcome or
        /// from JoinGame resuming a game that has ended.
        /// </summary>
        public event Action<long> OnGameOutcomeConfirmationSent;

        public event Action<LobbyJoinDeniedRequest> OnJoinGameDenied;
        public event Action<IGameDetails> OnPrivateGameCreated;
        public event Action<InvitationAnsweredRequest> OnInviteAnswerReceived;

        public event Action<ChatHistoryEntry> ChatMessageReceivedEvent;
        public event Action<ClientChatBlockedRequest> ChatBlockedEvent;

        /// <summary>
        /// Raised before the handler logs out through NordadexManager.
        /// </summary>
        public event Action OnDuplicateSessionErrorEvent;

        /// <summary>
        /// ServerConnection is created first because RegisterEvents subscribes to it.
        /// CreateGameInfo and CreatePlayer are virtual calls made from the constructor, so an
        /// override runs before the body of any derived constructor.
        /// </summary>
        public ServerConnectionHandler()
        {
            ServerConnection = new ServerConnection(TorsaNix.Foundation.CoreApplication.Instance.NetworkParameters);
            Persistence = new Persistence();
            GameInfo = CreateGameInfo();
            StartedGamesList = new List<StatusReport>();
            StartedAndJoinableGameList = new List<StatusReport>();

            MainLobbyPlayerList = new List<Player>();
            FriendList = new List<Player>();
            IgnoreList = new List<Player>();
            InviteGameList = new Queue<IGameDetails>();
            InviteStartedGameList = new Queue<IGameDetails>();

            Player = CreatePlayer();
            RegisterEvents();
        }

        #region Initialization

        /// <summary>
        /// Each subscription here has a matching removal in UnregisterEvents, so a new handler must
        /// be added in both places. Calling this twice would subscribe every handler twice.
        /// </summary>
        protected virtual void RegisterEvents()
        {
            ServerConnection.ConnectedToServerEvent += OnConnectedToServer;
            ServerConnection.DisconnectedFromServerEvent += OnDisconnectedFromServer;
            ServerConnection.AsyncConnectedEvent += OnAuthenticationSuccess;
            ServerConnection.AsyncConnectionErrorEvent += OnAuthenticationFail;
            ServerConnection.LobbyEnteredEvent += OnMainLobbyEntered;
            ServerConnection.LobbyExitedEvent += OnMainLobbyExited;
            ServerConnection.LobbyPlayerListEvent += OnMainLobbyPlayerReceived;
            ServerConnection.LobbyPlayerInfoEvent += OnReceivedPlayerInfo;
            ServerConnection.LobbyGameListEvent += OnGameListReceived;
            ServerConnection.GameStatusReportAllEvent += OnStartedGameListReceived;
            ServerConnection.LobbyGameCreatedEvent += OnGameCreated;
            ServerConnection.LobbyNewPlayerEvent += OnPlayerJoin;
            ServerConnection.LobbyJoinDeniedEvent += OnJoinGameDeniedHandler;
            ServerConnection.GameForfeitedEvent += OnPlayerForfeit;
            ServerConnection.LobbyPlayerLeftGameEvent += OnPlayerLeave;
            ServerConnection.GameCreatedEvent += OnGameStart;
            ServerConnection.InvitationAnsweredEvent += OnInviteAnswer;
            ServerConnection.ActionRequiredEvent += OnStartTurn;
            ServerConnection.PlayerTimeoutEvent += OnPlayerTimeoutRequestReceived;
            ServerConnection.PlayerReplacedEvent += OnPlayerReplaced;
            ServerConnection.ClientDataEvent += ReceiveMessage;
            ServerConnection.GameAbortedEvent += OnGameAborted;
            ServerConnection.GameOutcomeEvent += OnGameOutcome;
            ServerConnection.AsyncBuddyListContentEvent += OnFriendListReceived;
            ServerConnection.AsyncIgnoreListContentEvent += OnIgnoreListReceived;
            ServerConnection.AsyncBuddyAddedEvent += OnFriendAdded;
            ServerConnection.AsyncBuddyRemovedEvent += OnFriendRemoved;
            ServerConnection.AsyncIgnoreAddedEvent += OnIgnoreAdded;
            ServerConnection.AsyncIgnoreRemovedEvent += OnIgnoreRemoved;
            ServerConnection.AsyncBuddyPresencePartialUpdateEvent += OnPresenceUpdate;
            ServerConnection.PlayerPresenceUpdatedEvent += OnInGamePresenceUpdate;
            ServerConnection.ClocksStatusEvent += OnClockReceived;
            ServerConnection.ClientChatEvent += ReceiveChatMessage;
            ServerConnection.ClientChatHistoryEvent += ReceiveChatHistory;
            ServerConnection.ClientChatBlockedEvent += ReceiveChatMessageBlocked;
            ServerConnection.ServerStatisticsEvent += OnServersStatisticsReceived;
            ServerConnection.ErrorEvent += OnError;
        }
        
        /// <summary>
        /// Returns early when no connection exists, so Dispose does not throw after
        /// ServerConnection was set to null.
        /// </summary>
        protected virtual void UnregisterEvents()
        {
            if (ServerConnection == null) return;

            ServerConnection.ConnectedToServerEvent -= OnConnectedToServer;
            ServerConnection.DisconnectedFromServerEvent -= OnDisconnectedFromServer;
            ServerConnection.AsyncConnectedEvent -= OnAuthenticationSuccess;
            ServerConnection.AsyncConnectionErrorEvent -= OnAuthenticationFail;
            ServerConnection.LobbyEnteredEvent -= OnMainLobbyEntered;
            ServerConnection.LobbyExitedEvent -= OnMainLobbyExited;
            ServerConnection.LobbyPlayerListEvent -= OnMainLobbyPlayerReceived;
            ServerConnection.LobbyPlayerInfoEvent -= OnReceivedPlayerInfo;
            ServerConnection.LobbyGameListEvent -= OnGameListReceived;
            ServerConnection.GameStatusReportAllEvent -= OnStartedGameListReceived;
            ServerConnection.LobbyGameCreatedEvent -= OnGameCreated;
            ServerConnection.LobbyNewPlayerEvent -= OnPlayerJoin;
            ServerConnection.LobbyJoinDeniedEvent -= OnJoinGameDeniedHandler;
            ServerConnection.GameForfeitedEvent -= OnPlayerForfeit;
            ServerConnection.LobbyPlayerLeftGameEvent -= OnPlayerLeave;
            ServerConnection.GameCreatedEvent -= OnGameStart;
            ServerConnection.InvitationAnsweredEvent -= OnInviteAnswer;
            ServerConnection.ActionRequiredEvent -= OnStartTurn;
            ServerConnection.PlayerTimeoutEvent -= OnPlayerTimeoutRequestReceived;
            ServerConnection.PlayerReplacedEvent -= OnPlayerReplaced;
            ServerConnection.ClientDataEvent -= ReceiveMessage;
            ServerConnection.GameAbortedEvent -= OnGameAborted;
            ServerConnection.GameOutcomeEvent -= OnGameOutcome;
            ServerConnection.AsyncBuddyListContentEvent -= OnFriendListReceived;
            ServerConnection.AsyncIgnoreListContentEvent -= OnIgnoreListReceived;
            ServerConnection.AsyncBuddyAddedEvent -= OnFriendAdded;
            ServerConnection.AsyncBuddyRemovedEvent -= OnFriendRemoved;
            ServerConnection.AsyncIgnoreAddedEvent -= OnIgnoreAdded;
            ServerConnection.AsyncIgnoreRemovedEvent -= OnIgnoreRemoved;
            ServerConnection.AsyncBuddyPresencePartialUpdateEvent -= OnPresenceUpdate;
            ServerConnection.PlayerPresenceUpdatedEvent -= OnInGamePresenceUpdate;
            ServerConnection.ClocksStatusEvent -= OnClockReceived;
            ServerConnection.ClientChatEvent -= ReceiveChatMessage;
            ServerConnection.ClientChatHistoryEvent -= ReceiveChatHistory;
            ServerConnection.ClientChatBlockedEvent -= ReceiveChatMessageBlocked;
            ServerConnection.ServerStatisticsEvent -= OnServersStatisticsReceived;
            ServerConnection.ErrorEvent -= OnError;
        }

        /// <summary>
        /// The wrapper starts with no server player and Present status; OnAuthenticationSuccess
        /// fills in DowPlayer.
        /// </summary>
        protected virtual Player CreatePlayer()
        {
            return new Player(null, EPlayerPresence.Present, String.Empty);
        }

        /// <summary>
        /// Shared by offline creation, JoinGame and OnGameStart, so every kind of game start
        /// reaches listeners through one event.
        /// </summary>
        public void RaiseGameStartEvent(GameConfigurationData aConfiguration)
        {
            if (GameStartEvent != null)
                GameStartEvent(aConfiguration);
        }

        protected virtual GameInfo CreateGameInfo()
        {
            return new GameInfo();
        }

        #endregion

        #region Update
        
        /// <summary>
        /// The connection is pumped first, so handlers fired this frame can fill the invite queues
        /// before the two checks below read them.
        /// </summary>
        public void Update()
        {
            ServerConnection.Update();
            GameInfo.UpdateCurrentPlayerClock();

            CheckPendingGameInvite();
            CheckStartedInviteGame();
			
			// The poll goes through the NordadexManager singleton's connection and its login
			// state, not through this instance's fields.
			if (NordadexManager.Instance.IsLoggedIn())
			{
				if (Time.time > LastWhatsNewPussycatTimestamp + NextWhatsNewPussycatTimestamp)
				{
					LastWhatsNewPussycatTimestamp = Time.time;
					NordadexManager.Instance.ServerConnection.GetStartedGameList();
				}
			}
        }

        #endregion
		
        #region Player & Game Methods
        
        /// <summary>
        /// Also true while waiting in a lobby game that has not started, because OnGameCreated and
        /// OnPlayerJoin set CurrentGameDetails too.
        /// </summary>
        public bool IsInGame()
        {
            return (Persistence.CurrentGameDetails != null);
        }

        /// <summary>
        /// Linear search of the open game's players by www id. It needs a non-null
        /// CurrentGameDetails and returns null when no player matches.
        /// </summary>
        private com.zenmerix.Player GetPlayer(int aWwwId)
        {
            for (int i = 0; i < Persistence.CurrentGameDetails.players.Count; ++i)
            {
                com.zenmerix.Player player = Persistence.CurrentGameDetails.players[i];
                if (player.w_w_w_id != aWwwId) continue;

                return player;
            }
            return null;
        }
        
        public Player GetFriend(int aWwwId)
        {
            return GetPlayerInList(aWwwId, FriendList);
        }
			
        public Player GetIgnore(int aWwwId)
        {
            return GetPlayerInList(aWwwId, IgnoreList);
        }
		
        public Player GetMainLobbyPlayer(int aWwwId)
        {
            return GetPlayerInList(aWwwId, MainLobbyPlayerList);
        }

        /// <summary>
        /// Searches only the joinable list and returns the first report with the id, or null.
        /// JoinGame calls it only after IsStartedGame has returned true.
        /// </summary>
        public StatusReport GetStartedGameStatusReport(long aGameId)
        {
            for (int i = 0; i < StartedAndJoinableGameList.Count; ++i)
            {
                StatusReport status = StartedAndJoinableGameList[i];
                if (status.game_id != aGameId) continue;

                return status;
            }
            return null;
        }

        /// <summary>
        /// The null check lets this run even when the property was set to null from outside.
        /// </summary>
        public bool IsStartedGame(long aGameId)
        {
            if (StartedAndJoinableGameList == null) return false;
            
            for (int i = 0; i < StartedAndJoinableGameList.Count; ++i)
            {
                if (StartedAndJoinableGameList[i].game_id != aGameId) continue;

                return true;
            }
            return false;
        }

        /// <summary>
        /// The same person can appear as separate Player objects in the friend, ignore, lobby and
        /// game lists, so all of them are gathered for presence updates. Null lookups are dropped
        /// at the end. One object can appear twice when OnFriendAdded reused a lobby wrapper, and
        /// setting presence twice on it has no further effect.
        /// </summary>
        public List<Player> GetPlayerInAllList(int aWwwId)
        {
            List<Player> playerList = new List<Player>();
            playerList.Add(GetFriend(aWwwId));
            playerList.Add(GetIgnore(aWwwId));
            playerList.Add(GetMainLobbyPlayer(aWwwId));
            
            playerList.Add(GameInfo.GetPlayerWithWwwId(aWwwId));

            // The local player is included only once authentication has set DowPlayer.
            if (Player.DowPlayer != null && Player.DowPlayer.w_w_w_id == aWwwId)
                playerList.Add(Player);

            playerList.RemoveAll(aPlayer => aPlayer == null);
            
            return playerList;
        }

        /// <summary>
        /// Returns the first entry whose DowPlayer has the given www id, or null. Every entry must
        /// have a non-null DowPlayer; the handlers in this class build entries from server player
        /// records.
        /// </summary>
        private Player GetPlayerInList(int aWwwId, List<Player> aPlayerList)
        {
            for (int i = 0; i < aPlayerList.Count; ++i)
            {
                Player player = aPlayerList[i];
                if (player.DowPlayer.w_w_w_id != aWwwId) continue;

                return player;
            }
            return null;
        }
        #endregion
         
        #region Daysofwonder
           
        // deserialize the BLOB message received by the model
        public T DeserializeProtoBufData<T>(byte[] aProtobufData)
        {
            T data = default(T);
            using (MemoryStream ms = new MemoryStream(aProtobufData))
            {
                data = (T) ServerConnection.GameDataModel.Deserialize(ms,data, typeof(T));
            }
            return (T)data;
        }
        #endregion

        #region Connection

        /// <summary>
        /// Does nothing when not logged in. Flags and popups are handled in
        /// OnDisconnectedFromServer when the connection raises its event.
        /// </summary>
        public void Disconnect()
        {
            if (!IsLoggedIn) return;

            ServerConnection.Disconnect();
        }

        /// <summary>
        /// Does nothing when already logged in, and in that case the callback is neither stored nor
        /// called.
        /// </summary>
        public void Connect(Action aCallback = null)
        {
            if (IsLoggedIn) return;

            ServerConnection.Connect();
            m_ConnectionCallback = aCallback;
        }

        /// <summary>
        /// A connection still in NotConnected state retries through Reconnect, a Connected one
        /// moves on to authentication, and any other state is ignored.
        /// </summary>
        public void OnConnectedToServer()
        {
            switch (ServerConnection.ConnectionState)
            {
                case ConnectionState.NotConnected:
                    ServerConnection.Reconnect();
                    break;
                case ConnectionState.Connected:
                    AuthenticateUser();
                    break;
            }
        }
        
        /// <summary>
        /// Leaves CurrentGameDetails as it is; only the lobby and login flags are cleared before
        /// the popup and the event.
        /// </summary>
        protected virtual void OnDisconnectedFromServer()
        {
            _IsInMainLobby = false;
            IsLoggedIn = false;

            string genericPopupMessage = LocalizationInterface.GetLocalizedText("ErrorMsg/loginOut");
            GenericPopup.Show(EGenericPopupPreset.YesOnly, genericPopupMessage);
            
            TriggerDisconnectedFromServer();
        }

        protected void TriggerDisconnectedFromServer()
        {
            if (DisconnectedFromServer != null)
                DisconnectedFromServer();
        }
        
        /// <summary>
        /// The IsLoggedIn check keeps a repeated Connected event from authenticating twice.
        /// </summary>
        private void AuthenticateUser()
        {
            if (IsLoggedIn) return;
                
            ServerConnection.AuthenticateUser();
        }
        
        /// <summary>
        /// Persistence and Player are filled before LoginSuccessEvent, so listeners can already
        /// read MyWwwId and MyLocalId.
        /// </summary>
        private void OnAuthenticationSuccess(AsyncConnectedRequest aRequest)
        {
            Debug.Log("Authentification success");

            Persistence.Session = aRequest.session;
            Persistence.ConnectedPlayer = aRequest.player;

            Player.DowPlayer = aRequest.player;
            
            // Must be set before JoinMainLobby and GetStartedGameList, because both return early
            // while IsLoggedIn is false.
            IsLoggedIn = true;

            if (LoginSuccessEvent != null)
                LoginSuccessEvent();            

            // The main lobby is joined only when no game is set, so a login with a game still set
            // does not also enter the lobby.
            if (Persistence.CurrentGameDetails == null)
                JoinMainLobby();

            ServerConnection.AskServerStatisticsRequest(true);
            GetStartedGameList();

            ServerConnection.SubscribePresenceServiceRequest();
			
			// The callback runs last, after the lobby, statistics, game list and presence requests
			// have been sent.
			if (m_ConnectionCallback != null)
                m_ConnectionCallback();
            m_ConnectionCallback = null;
        }

        /// <summary>
        /// Clears the session and connected player, so MyWwwId and MyLocalId go back to -1.
        /// </summary>
        private void OnAuthenticationFail(AsyncConnectionErrorRequest aRequest)
        {
            Persistence.Session = null;
            Persistence.ConnectedPlayer = null;

            IsLoggedIn = false;

            if (LoginFailEvent != null)
                LoginFailEvent();

            // The popup text key is built from the error code. A code named Foo reads
            // "authentificationfail/Foo".
            string genericPopupMessage = LocalizationInterface.GetLocalizedText("authentificationfail/" + aRequest.code.ToString());
            GenericPopup.Show(EGenericPopupPreset.YesOnly, genericPopupMessage);

            // The callback also runs on failure, so a caller waiting on Connect is always called
            // back once.
            if (m_ConnectionCallback != null)
                m_ConnectionCallback();
            m_ConnectionCallback = null;
        }
        #endregion
        #region Lobby Methods

        /// <summary>
        /// Requires login and not already being in the lobby. The flag is set before the request,
        /// and the friend and ignore lists are fetched alongside it.
        /// </summary>
        public void JoinMainLobby()
        {
            if (_IsInMainLobby || !IsLoggedIn) return;

            _IsInMainLobby = true;
            GetFriendList();
            GetIgnoreList();

            ServerConnection.EnterLobbyRequest();
        }

        /// <summary>
        /// Only sends the request; the flag is cleared when the server confirms in
        /// OnMainLobbyExited.
        /// </summary>
        public void ExitMainLobby()
        {
            if (!_IsInMainLobby) return;

            ServerConnection.ExitLobbyRequest();
        }

        /// <summary>
        /// ConnectionState is compared by its ordering, so a lobby-entered reply that arrives
        /// before authentication is ignored.
        /// </summary>
        private void OnMainLobbyEntered(LobbyEnteredRequest aRequest)
        {
            if (ServerConnection.ConnectionState < ConnectionState.Authenticated) return;

            _IsInMainLobby = true;
            // Lobby chat history is requested on each entry; GetLobbyChatMessageHistory returns
            // early unless the connection is at least Online.
            GetLobbyChatMessageHistory();
            Debug.Log("Main Lobby Entered");

            if (OnMainLobbyEnteredEvent != null)
                OnMainLobbyEnteredEvent();
        }

        private void OnMainLobbyExited(LobbyExitedRequest aRequest)
        {
            _IsInMainLobby = false;

            Debug.Log("Main Lobby left");

            if (OnMainLobbyExitEvent != null)
                OnMainLobbyExitEvent();
        }

        /// <summary>
        /// Compares the server's lobby id list with MainLobbyPlayerList. New ids get an info
        /// request and are added later in OnReceivedPlayerInfo, and ids no longer listed are
        /// removed. With A and B held and B and C received, C is requested, A is removed and the
        /// event is raised once.
        /// </summary>
        private void OnMainLobbyPlayerReceived(List<SmallPlayer> playerList)
        {
            // add new Player
            for (int i = 0; i < playerList.Count; i++)
            {
                int currentPlayerWwwId = playerList[i].w_w_w_id;

                // The local player is never added to the lobby list.
                if (currentPlayerWwwId == MyWwwId) continue; 

                Player currentPlayer = GetPlayerInList(currentPlayerWwwId, MainLobbyPlayerList);
                if (currentPlayer != null)
                    continue;

                // One request per unknown id; this loop raises no event, because the reply handler
                // does that when the player is added.
                ServerConnection.AskPlayerInfoRequest(playerList[i].w_w_w_id);
            }

            // remove old Player
            bool isListChanged = false;
            // Walks backwards so RemoveAt does not shift entries that have not been checked yet.
            for (int i = MainLobbyPlayerList.Count - 1; i >= 0; i--)
            {
                SmallPlayer currentSmallPlayer = playerList.Find(x => x.w_w_w_id == MainLobbyPlayerList[i].DowPlayer.w_w_w_id);
                if (currentSmallPlayer != null)
                    continue;

                MainLobbyPlayerList.RemoveAt(i);
                isListChanged = true;
            }

            // The event is raised here only for removals.
            if (isListChanged && PlayerInMainLobbyListReceivedEvent != null)
                PlayerInMainLobbyListReceivedEvent();
        }

        /// <summary>
        /// Appends without a duplicate check. OnMainLobbyPlayerReceived requests info only for ids
        /// that are not already in the list.
        /// </summary>
        private void OnReceivedPlayerInfo(LobbyPlayerInfoRequest playerInfo)
        {
            if(playerInfo.player == null) return;

            MainLobbyPlayerList.Add(new Player(playerInfo.player, EPlayerPresence.Present, String.Empty));
            if(PlayerInMainLobbyListReceivedEvent != null)
                PlayerInMainLobbyListReceivedEvent();
        }
        #endregion
        
        #region Game Methods

        /// <summary>
        /// Sends the status request only when logged in. The reply arrives in
        /// OnStartedGameListReceived.
        /// </summary>
        public void GetStartedGameList()
        {
            if (IsLoggedIn == false) return;

            ServerConnection.WhatsNewPussycat();
        }

        private void OnGameListReceived(GameList aGameList)
        {
            GameList = aGameList.games;

            if (GameListReceivedEvent != null)
                GameListReceivedEvent();
        }

        /// <summary>
        /// Order matters: CheckNewInviteGameStarted compares the previous StartedGamesList with the
        /// new list, so it runs before the assignment, while CheckNewInvite runs after it and reads
        /// the new list.
        /// </summary>
        private void OnStartedGameListReceived(List<StatusReport> aStartedGameList)
        {
            Logger.Log("Received Started Game List", ELogType.Online);

            CheckNewInviteGameStarted(aStartedGameList);
            StartedGamesList = aStartedGameList;
            List<StatusReport> joinablePublicGameList = new List<StatusReport>();
            for (int i = 0; i < aStartedGameList.Count; i++)
            {
                if (!CanConnectedPlayerJoinGame(aStartedGameList[i])) continue;
                joinablePublicGameList.Add(aStartedGameList[i]);
            }
            
            StartedAndJoinableGameList = joinablePublicGameList;
            CheckNewInvite();
            if (StartedGameListReceivedEvent != null)
            {
                StartedGameListReceivedEvent();
            }
        }

        /// <summary>
        /// A game is joinable only if it has GameStarted status, is not the game already open, and
        /// the connected player has neither forfeited nor timed out in it. Forfeiter and timeout
        /// entries hold local ids, which are mapped to www ids through the report's players.
        /// </summary>
        private bool CanConnectedPlayerJoinGame(StatusReport aStatusReport)
        {
            if (aStatusReport.status != GameStatus.GameStarted) return false;

            if (Persistence.CurrentGameDetails != null && aStatusReport.game_id == Persistence.CurrentGameDetails.game_id)
                return false;

            // The connected player is read from the NordadexManager singleton's connection, not
            // from this instance's Persistence.
            if (NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer != null)
            {
                foreach (int forfeiter in aStatusReport.forfeiters)
                {
                    int wwwId = aStatusReport.players.Find(p => p.id == forfeiter).w_w_w_id;

                    if (wwwId == NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id)
                        return false;
                }

                foreach (int timeOutPlayer in aStatusReport.timed_out_players)
                {
                    int wwwId = aStatusReport.players.Find(p => p.id == timeOutPlayer).w_w_w_id;

                    if (wwwId == NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id)
                        return false;
                }
            }
            return true;
        }

        public int GetStartedGamesCount()
        {
            return GetStartedGamesList().Count;
        }

        /// <summary>
        /// Keeps the reports from the NordadexManager singleton's started list that include
        /// MyWwwId. The break adds each report at most once even if the id matched twice.
        /// </summary>
        public virtual List<StatusReport> GetStartedGamesList()
        {
            List<StatusReport> statusReportList = new List<StatusReport>();
            for (int i = 0; i < NordadexManager.Instance.ServerConnection.StartedGamesList.Count; i++)
            {
                StatusReport statusReport = NordadexManager.Instance.ServerConnection.StartedGamesList[i];
                for (int j = 0; j < statusReport.players.Count; j++)
                {
                    if (statusReport.players[j].w_w_w_id == MyWwwId)
                    {
                        statusReportList.Add(statusReport);
                        break;
                    }
                }
            }

            return statusReportList;
        }
        
        /// <summary>
        /// For each report with an invitation, finds the local id of this account (0 if not found)
        /// and queues the game only when every other confirmation is accepted and its own is not.
        /// With confirmations {self false, p2 true, p3 true} the game is queued; with {self false,
        /// p2 false} it is not.
        /// </summary>
        private void CheckNewInvite()
        {
            if (!m_InitialGameStartedFetch) return;

            for (int i = 0; i < StartedGamesList.Count; ++i)
            {
                StatusReport statusReport = StartedGamesList[i];
                if (statusReport.invitation == null) continue;

                int localId = 0;
                for (int j = 0; j < statusReport.players.Count; ++j)
                {
                    if (statusReport.players[j].w_w_w_id != MyWwwId) continue;

                    localId = statusReport.players[j].id;
                    break;
                }

                bool isFinalInvite = true;
                for (int j = 0; j < statusReport.invitation.confirmation.Count; ++j)
                {
                    InvitationDetails.Confirmation confirmation = statusReport.invitation.confirmation[j];
                    // The loop continues while its own entry is still unaccepted or another
                    // player's entry is accepted; any other entry ends the check as not final.
                    if (confirmation.player_id == localId ? !confirmation.accepted : confirmation.accepted) continue;

                    isFinalInvite = false;
                    break;
                }
                if (isFinalInvite)
                    InviteGameList.Enqueue(statusReport);
            }

            // Only the first list ever received is scanned this way; later invitations come in
            // through OnGameStart.
            m_InitialGameStartedFetch = false;
        }

        /// <summary>
        /// Queues games that were invitations in the previous list and have started in the new one.
        /// The report queued is the old one from the previous list. On the first call the previous
        /// list is the empty list from the constructor, so nothing is queued.
        /// </summary>
        private void CheckNewInviteGameStarted(List<StatusReport> aStartedGameList)
        {
            if (StartedGamesList == null) return;

            List<StatusReport> oldList = GetStatusGameList(StartedGamesList, GameStatus.Invitation);
            List<StatusReport> newList = GetStatusGameList(aStartedGameList, GameStatus.GameStarted);
            List<StatusReport> intersectGameList = IntersectGameList(oldList, newList);
            for (int i = 0; i < intersectGameList.Count; i++)
            {
                InviteStartedGameList.Enqueue(intersectGameList[i]);
            }
        }

        /// <summary>
        /// Returns a new list of the reports with the given status; a null input gives an empty
        /// list.
        /// </summary>
        private List<StatusReport> GetStatusGameList(List<StatusReport> aGameList, GameStatus aGameStatus)
        {
            List<StatusReport> statusReportList = new List<StatusReport>();
            if (aGameList != null)
            {
                for (int i = 0; i < aGameList.Count; i++)
                {
                    if (aGameList[i].status != aGameStatus) continue;

                    statusReportList.Add(aGameList[i]);
                }
            }

            return statusReportList;
        }

        /// <summary>
        /// Keeps, in their original order, the reports of the first list whose game id appears in
        /// the second, using a nested scan.
        /// </summary>
        private List<StatusReport> IntersectGameList(List<StatusReport> aGameList1, List<StatusReport> aGameList2)
        {
            List<StatusReport> statusReportList = new List<StatusReport>();
            for (int i = 0; i < aGameList1.Count; i++)
            {
                for (int j = 0; j < aGameList2.Count; j++)
                {
                    if (aGameList1[i].game_id != aGameList2[j].game_id) continue;

                    statusReportList.Add(aGameList1[i]);
                    break;
                }
            }

            return statusReportList;
        }

        /// <summary>
        /// Returns null when creation aborts and for offline games. Online it returns the
        /// GameConfigurationData that was serialized into the request. Every player slot in
        /// aPlayerOrder counts, so min and max players are both its length and the first entry
        /// starts.
        /// </summary>
        public GameConfigurationData CreateGame(string aName, List<int> aPlayerOrder, bool aRobotHotSwap, int aMinKarma, int aMinRank, bool aRanked, int aTimeout, string aPassword = "", List<int> aInvited = null, bool aRematch = false, bool aUsingQuickMatchmaking = false)
        {
            if (GameInfo.IsOnline && IsInGame())
            {
                Debug.Log("Abort game creation, player is already in game");
                return null;
            }
            if (aPlayerOrder.Count == 0)
            {
                Debug.LogError("Tried to create game with 0 player, Game creation aborted");
                return null;
            }
            // Create offline 
            if (GameInfo.IsOnline == false)
            {
                Logger.Log("Create offline game", ELogType.Online);
                RaiseGameStartEvent(new GameConfigurationData());
                GameInfo.SetNextPlayers(aPlayerOrder);
                return null;
            }
            
            // === Online ===
            GameConfiguration configuration = new GameConfiguration();
            configuration.name = aName;
            configuration.min_players = aPlayerOrder.Count;
            configuration.max_players = configuration.min_players;
            configuration.first_player = aPlayerOrder[0];
            configuration.min_karma = aMinKarma;
            configuration.min_rankscore = aMinRank;
            // Any password other than String.Empty makes the game private, null included.
            configuration.@private = aPassword != String.Empty;
            configuration.rated = aRanked;
            configuration.timeout = aTimeout;
            configuration.lurkable = false;
            // The robot hot-swap flag also sets the mode, synchronous when it is on and
            // asynchronous when it is off.
            configuration.game_mode = aRobotHotSwap ? GameConfiguration.GameMode.synchronous : GameConfiguration.GameMode.asynchronous;
            
            bool isInvitationGame = aInvited != null && aInvited.Count > 0;
            GameConfigurationData configurationData = new GameConfigurationData(configuration, GameInfo, aRematch, isInvitationGame, aPlayerOrder);
            configurationData.hasBotSwawp = aRobotHotSwap;
            // Games not made through quick matchmaking get the lowest priority.
            if (!aUsingQuickMatchmaking)
            {
                configurationData.Priority = PlayerPriority.Lowest;
            }
            // Serialization happens here, so changes made to configurationData after this line are
            // not sent.
            configuration.data = ByteConverter.ObjectToByteArray(configurationData);
            if (isInvitationGame)
            {
                // An invitation list that has only zero entries aborts creation before anything is
                // sent, as the log message states.
                if (aInvited.Exists(x => x != 0) == false)
                {
                    Debug.LogError("You can't create online game with Ai only, Game creation aborted");
                    return null;
                }
            }

            if (isInvitationGame)
            {
                ServerConnection.CreateInvitationGame(configuration, aInvited);
                // The invitation game is listed among started games, so the list is refreshed at
                // once.
                GetStartedGameList();
                
            }
            else
            {
                ServerConnection.CreateOnlineGame(configuration, aPassword);
            }

            
            return configurationData;
        }

        /// <summary>
        /// A game found in the joinable started list is resumed locally. Any other id gets a lobby
        /// join request, and the server's reply comes through OnPlayerJoin or OnJoinGameDenied.
        /// </summary>
        public void JoinGame(long aGameId, string aPassword = "")
        {
            // if Game is already launched 
            if (IsStartedGame(aGameId))
            {
                Logger.Log("GameStarted", ELogType.Online);
                // The lobby is left before switching, so the lobby flag clears when the server
                // confirms.
                ExitMainLobby();
                StatusReport statusReport = GetStartedGameStatusReport(aGameId);
                // Resume sync
                if (statusReport.configuration.game_mode == GameConfiguration.GameMode.synchronous)
                {
                    ServerConnection.ResumeSyncGameRequest(statusReport.game_id);
                }
                
                // switch to new game
                ServerConnection.SwitchedToGameRequest(aGameId);
                _IsInGameStarted = true;
                // LoadGame must put the local player into GameInfo, because the next-but-one line
                // dereferences GetPlayerWithWwwId(MyWwwId) without a null check.
                GameInfo.LoadGame(statusReport, this);
                GameInfo.IsOnline = true;
                GameInfo.ReloadingGame = true;
                // From here on MyLocalId is the player's local id inside this game.
                Persistence.ConnectedPlayer = GameInfo.GetPlayerWithWwwId(MyWwwId).DowPlayer;

                GameConfigurationData aConfiguration = ByteConverter.ByteArrayToObject<GameConfigurationData>(statusReport.configuration.data);
                // The decoded configuration is applied to the GameInfo of the TM_NordadexManager
                // singleton's connection.
                TM_NordadexManager.Instance.ServerConnection.GameInfo.SetGameInfoByData(aConfiguration);

                // The status change is made on the report object itself, which
                // StartedAndJoinableGameList also holds.
                if (statusReport.forfeiters.Count > 0 && statusReport.status == GameStatus.GameStarted)
                {
                    statusReport.status = GameStatus.ActionRequired;
                }
                ServerConnection.GetClocksRequest(statusReport.game_id);
                Persistence.CurrentGameDetails = statusReport;
                GameInfo.SetGameInfo(statusReport.configuration, statusReport.game_id);
                
                Logger.Log("Join existing game", ELogType.Online);
                RaiseGameStartEvent(aConfiguration);

                // A game that has already ended is confirmed right away, using the ConnectedPlayer
                // set above.
                if (statusReport.status == GameStatus.Endgame)
                {
                    SendGameOutcomeConfirmation(statusReport.game_id, Persistence.ConnectedPlayer.id);
                }
                GetStartedGameList();
            }
            else
            {
                Logger.Log("Will send lobby join because game is not started", ELogType.Online);
                ServerConnection.LobbyJoinGameRequest(aGameId, aPassword);
            }
        }
        
        /// <summary>
        /// For a started game it tells the server, clears the game, resets GameInfo and may return
        /// to the lobby. For a lobby game it only sends the leave request, and OnPlayerLeave clears
        /// the game when the server reports it. The started list is refreshed in every case.
        /// </summary>
        public void LeaveGame(bool aJoinMainLobby = true)
        {
            if (Persistence != null && Persistence.CurrentGameDetails != null)
            {
                if (_IsInGameStarted)
                {
                    // The protected overload is called before CurrentGameDetails is cleared,
                    // because it reads the game id and mode from it.
                    LeaveGame(Persistence.CurrentGameDetails);
                    _IsInGameStarted = false;
                    Persistence.CurrentGameDetails = null;
					GameInfo.Reset();
					
                    if (aJoinMainLobby)
                        JoinMainLobby();
                }
                else if (IsInGame())
                {
                    ServerConnection.LobbyLeaveGameRequest(Persistence.CurrentGameDetails.game_id);                    
                }
            }
            GetStartedGameList();
        }

        /// <summary>
        /// Synchronous games also get a leave-sync request. The switch request then names
        /// aNextGameId, which is null when no other game follows. Nothing is sent when not logged
        /// in.
        /// </summary>
        protected void LeaveGame(IGameDetails aGameDetails, long? aNextGameId = null)
        {
            if (!IsLoggedIn) return;

            if (aGameDetails.configuration.game_mode == GameConfiguration.GameMode.synchronous)
            {
                ServerConnection.LeaveSyncGameRequest(aGameDetails.game_id);
            }
            ServerConnection.SwitchedToGameRequest(aNextGameId);
        }

        /// <summary>
        /// -1 stands for the open game and needs a non-null CurrentGameDetails. Local state is
        /// cleared later in OnPlayerForfeit, when the server reports the forfeit.
        /// </summary>
        public void ForfeitGame(long aGameId = -1)
        {
            if (aGameId == -1)
                aGameId = Persistence.CurrentGameDetails.game_id;
            ServerConnection.GameForfeitRequest(aGameId);
        }
        
        /// <summary>
        /// Reply to creating a lobby game: it becomes the open game and the connected player is
        /// announced as its first joiner.
        /// </summary>
        private void OnGameCreated(LobbyGameCreatedRequest aRequest)
        {
            Persistence.CurrentGameDetails = aRequest.game;

            GameInfo.SetGameInfo(Persistence.CurrentGameDetails.configuration, Persistence.CurrentGameDetails.game_id);
            TriggerPlayerJoinedEvent(Persistence.ConnectedPlayer);
        }

        /// <summary>
        /// An invited_by of 0 means a normal start; any other value is an invitation game. A game
        /// that starts enters local game state at once, while an invitation is either reported to
        /// its creator or queued for a popup.
        /// </summary>
        protected virtual void OnGameStart(GameCreatedRequest aRequest)
        {
            // —— No Invitation ——
            if (aRequest.invited_by == 0)
            {
                ExitMainLobby();
                Persistence.CurrentGameDetails = aRequest.details;

                for (int i = 0; i < aRequest.details.players.Count; i++)
                {
                    // GetPlayerWithWwwId must return a player for every server player here; each
                    // wrapper then gets the server record with its in-game ids.
                    Player player = GameInfo.GetPlayerWithWwwId(aRequest.details.players[i].w_w_w_id);
                    player.DowPlayer = aRequest.details.players[i];

                    if (player.IsMe())
                        Persistence.ConnectedPlayer = player.DowPlayer;
                }

                GameInfo.IsOnline = true;
                // The configured first player is made the current player.
                GameInfo.CurrentPlayerLocalId = Persistence.CurrentGameDetails.configuration.first_player;

                _IsInGameStarted = true;
                GameConfigurationData configuration = ByteConverter.ByteArrayToObject<GameConfigurationData>(aRequest.details.configuration.data);
                // Listeners run before the lobby flag clears and before the switch and clock
                // requests go out.
                RaiseGameStartEvent(configuration);
                _IsInMainLobby = false;
                ServerConnection.SwitchedToGameRequest(Persistence.CurrentGameDetails.game_id);

                ServerConnection.GetClocksRequest(Persistence.CurrentGameDetails.game_id);
            }
            // —— Invitation Private Game——
            else
            {
                // The creator of a private invitation game is notified and returns early, without
                // the list refresh below.
                if (aRequest.invited_by == aRequest.local_player_id)
                {
                    if (OnPrivateGameCreated != null)
                        OnPrivateGameCreated(aRequest.details);

                    return;
                }
                InviteGameList.Enqueue(aRequest.details);
            }
            GetStartedGameList();
        }
        
        /// <summary>
        /// Clearing the flag lets the next queued popup open on a later Update.
        /// </summary>
        public void AcceptInvite(IGameDetails aGameDetails)
        {
            m_WaitingForPopupAnswer = false;
            ServerConnection.AcceptInvitation(aGameDetails.game_id);
            GetStartedGameList();
        }

        /// <summary>
        /// Unlike AcceptInvite, no refresh of the started list follows.
        /// </summary>
        public void DeclineInvite(IGameDetails aGameDetails)
        {
            m_WaitingForPopupAnswer = false;
            ServerConnection.DeclineInvitation(aGameDetails.game_id);
        }

        protected virtual void OnInviteAnswer(InvitationAnsweredRequest aRequest)
        {
            if (OnInviteAnswerReceived != null)
                OnInviteAnswerReceived(aRequest);

            Logger.Log("Received Invite Answer", ELogType.Online);
            GetStartedGameList();
        }

        /// <summary>
        /// CurrentGameDetails is replaced by the server's latest details for every join.
        /// </summary>
        private void OnPlayerJoin(LobbyNewPlayerRequest aRequest)
        {
            Persistence.CurrentGameDetails = aRequest.game;
           
            // When this account is the joiner it sets GameInfo and raises a joined event for each
            // player already listed; for another joiner it raises only that player's event.
            if (aRequest.joining_player == Persistence.ConnectedPlayer.w_w_w_id)
            {
                GameInfo.SetGameInfo(Persistence.CurrentGameDetails.configuration, Persistence.CurrentGameDetails.game_id);
                GameInfo.IsOnline = true;

                // Runs to max_players, but only indexes below players.Count raise events. With 4
                // slots and 2 players, two events fire.
                for (int i = 0; i < Persistence.CurrentGameDetails.configuration.max_players; i++)
                {
                    com.zenmerix.Player dowPlayer = null;
                    if (i < Persistence.CurrentGameDetails.players.Count)
                    {
                        dowPlayer = Persistence.CurrentGameDetails.players[i];
                        TriggerPlayerJoinedEvent(dowPlayer);
                    }
                }
            }
            else
            {
                // The joiner is looked up in the fresh details and may be null if the id is not
                // listed.
                TriggerPlayerJoinedEvent(GetPlayer(aRequest.joining_player));
            }

        }

        private void TriggerPlayerJoinedEvent(com.zenmerix.Player aPlayer)
        {
            GameInfo.OnPlayerOnlineJoin(aPlayer);

            if (PlayerJoinedEvent != null)
                PlayerJoinedEvent(aPlayer);
        }
        
        private void OnJoinGameDeniedHandler(LobbyJoinDeniedRequest aRequest)
        {
            if (OnJoinGameDenied != null)
                OnJoinGameDenied(aRequest);
        }

        /// <summary>
        /// When the leaver is this account, every player in the game gets a leave event, the local
        /// player included, and the game is cleared. Otherwise only the leaver gets one.
        /// </summary>
        private void OnPlayerLeave(LobbyPlayerLeftGameRequest aRequest)
        {
            if (aRequest.leaving_player.w_w_w_id == Persistence.ConnectedPlayer.w_w_w_id)
            {
                for (int i = 0; i < Persistence.CurrentGameDetails.players.Count; i++)
                {
                    TriggerPlayerLeavedEvent(Persistence.CurrentGameDetails.players[i]);
                }
                _IsInGameStarted = false;
                Persistence.CurrentGameDetails = null;
            }
            else
            {
                TriggerPlayerLeavedEvent(aRequest.leaving_player);
            }
        }

        private void TriggerPlayerLeavedEvent(com.zenmerix.Player aPlayer)
        {
            GameInfo.OnPlayerOnlineLeave(aPlayer);

            if (PlayerLeavedEvent != null)
                PlayerLeavedEvent(aPlayer);
        }
        
        private void OnPlayerForfeit(GameForfeitedRequest aRequest)
        {
            if (PlayerForfeitedEvent != null)
                PlayerForfeitedEvent(aRequest);
				
            // Past this check only forfeits in the open game change local state.
            if (IsRequestForAnotherGame(aRequest.game_id)) return;

            // A local-id match means this account forfeited, so it returns to the lobby; another
            // player is handed to the AI.
            if (aRequest.player_id == MyLocalId)
            {
                _IsInGameStarted = false;
                Persistence.CurrentGameDetails = null;
				GameInfo.Reset();
				
                JoinMainLobby();
            }
            else
            {
                GameInfo.ReplacePlayerByAI(aRequest.player_id);
            }
        }

        /// <summary>
        /// The current player is always set to this account's local id; next_player_ids is read
        /// only for the log line, which needs at least one entry.
        /// </summary>
        private void OnStartTurn(ActionRequiredRequest aRequest)
        {
            if (IsRequestForAnotherGame(aRequest.game_id)) return;
			
            Logger.Log("Received Start turn for player " + aRequest.next_player_ids[0], ELogType.OnlineDebug);

            GameInfo.CurrentPlayerLocalId = MyLocalId;
        }

        /// <summary>
        /// The player who timed out is handed to the AI, the same as a forfeit by someone else.
        /// </summary>
        private void OnPlayerTimeoutRequestReceived(PlayerTimeoutRequest aRequest)
        {
            if (IsRequestForAnotherGame(aRequest.game_id)) return;

            Logger.Log("Received OnPlayerTimeoutRequest of player " + aRequest.offender_id, ELogType.OnlineDebug);
            Logger.Log("NextPlayers ==" + string.Join (",", GameInfo.GameState.Base.NextPlayers.Select(i => i.ToString()).ToArray ()), ELogType.OnlineDebug);
            GameInfo.ReplacePlayerByAI(aRequest.offender_id);
        }

        private void OnPlayerReplaced(PlayerReplacedRequest aRequest)
        {
            if (IsRequestForAnotherGame(aRequest.game_id)) return;

            GameInfo.OnPlayerReplaced(aRequest);

            if (PlayerReplacedEvent != null)
                PlayerReplacedEvent(aRequest);
        }

        private void OnGameAborted(GameAbortedRequest aRequest)
        {
            AbortGame(aRequest.game_id);
        }

        /// <summary>
        /// Defaults to id 0, which matches no game set with another id and is then ignored.
        /// aResetGameInfo lets GameInfo survive when false.
        /// </summary>
        private void AbortGame(long aGameId = 0, bool aResetGameInfo = true)
        {
            if (IsRequestForAnotherGame(aGameId)) return;

            if (aResetGameInfo)
                GameInfo.Reset();
            _IsInGameStarted = false;
            Persistence.CurrentGameDetails = null;

            if (GameAbortedEvent != null)
                GameAbortedEvent();

            JoinMainLobby();
        }
        #endregion

        #region Messages
        
        /// <summary>
        /// Online, the current base game state and the message type go to the listed receivers of
        /// the open game. Offline, the type is handled locally with no network call.
        /// </summary>
        public void SendMessage(MessageType aMessageType, List<int> aReceivers)
        {
            // Send if not Offline
            if (GameInfo.IsOnline)
            {
                Message messageData = new Message(GameInfo.GameState.Base, aMessageType);
                ServerConnection.MultiCastDataRequest(Persistence.CurrentGameDetails.game_id, aReceivers, messageData);
            }
            // Treat locally
            else
            {
                ReceiveMessageType(aMessageType);
            }
        }
		
		public virtual void ReceiveMessage(ClientDataRequest aRequest)
		{
			// Data that arrives while no game is set is dropped. The game_id test
			// discards data meant for other games the account is part of.
			if(aRequest.data == null || aRequest.data.Length == 0 ||
			   IsRequestForAnotherGame(aRequest.game_id)) return;

			// The payload is read as IMessage and then cast to Message.
			IMessage deserializeData = DeserializeProtoBufData<IMessage>(aRequest.data);

			Message iData = (Message)deserializeData;
			
			// The sender's game state replaces the local base state as a whole before the message
			// type is handled.
			GameInfo.GameState.Base = iData.GameState;
			
			ReceiveMessageType(iData.MessageType);
		}

        /// <summary>
        /// Shared by local and remote messages. Only EndAi and MoveEnded do anything, and both
        /// clear the list of synchronous players who are resuming.
        /// </summary>
        protected void ReceiveMessageType(MessageType aMessage)
        {
            switch (aMessage)
            {
                case MessageType.EndAi:
                case MessageType.MoveEnded:
                    GameInfo.ClearResumingSynchronousPlayers();
                    break;
            }
        }
        #endregion

        #region End Game

        /// <summary>
        /// Sent only for online games, with the final base state and the game's rated flag. Offline
        /// games send nothing here.
        /// </summary>
        public void GameOver(List<RentaBex.Common.Plugin.Utils.Tuple<int, int>> aWinners)
        {
            if (GameInfo.IsOnline)
            {
                ServerConnection.GameOverRequest<GameStateBase>(Persistence.CurrentGameDetails.game_id, aWinners, GameInfo.GameState.Base, Persistence.CurrentGameDetails.configuration.rated);
            }
        }

        /// <summary>
        /// The event fires after the request has been handed to the connection.
        /// </summary>
        public void SendGameOutcomeConfirmation(long aGameID, int aPlayerId)
        {
            Debug.Log("Sending GameOutcomeConfirmation for game " + aGameID + ", with user local id: " + aPlayerId);
            ServerConnection.GameOutcomeConfirmationRequest(aGameID, aPlayerId);

            if (OnGameOutcomeConfirmationSent != null)
                OnGameOutcomeConfirmationSent(aGameID);
        }

        private void OnGameOutcome(GameOutcomeRequest aRequest)
        {
            // As in ReceiveMessage, this is ignored when no game is set. The confirmation below is
            // only sent for the game currently open.
            if (IsRequestForAnotherGame(aRequest.game_id)) return;

            if (OnGameOutcomeReceived != null)
                OnGameOutcomeReceived();

            // Confirms with the connected player's local id in this game.
            SendGameOutcomeConfirmation(aRequest.game_id, Persistence.ConnectedPlayer.id);
        }
        #endregion

        #region Invitation
        
        /// <summary>
        /// Shows at most one invite per call. A null entry is dequeued and dropped without a popup.
        /// The flag stays set until AcceptInvite or DeclineInvite clears it.
        /// </summary>
        protected virtual void CheckPendingGameInvite()
        {
            if (m_WaitingForPopupAnswer || InviteGameList.Count == 0) return;

            IGameDetails inviteGame = InviteGameList.Dequeue();
            if (inviteGame == null) return;

            var pi = new GenericPopupInfo();
            pi.YesButtonCallback = () => { AcceptInvite(inviteGame); };
            pi.NoButtonCallback = () => { DeclineInvite(inviteGame); };

            GenericPopup.Show(EGenericPopupPreset.YesNo, "You have been invited to a Game. Do you want to join?", pi);

            m_WaitingForPopupAnswer = true;
        }

        /// <summary>
        /// Yes leaves the current game without rejoining the lobby and joins the started invite. No
        /// tells the server this account is leaving the invited game, then switches back to the
        /// open game, or to none. Both paths clear the popup flag.
        /// </summary>
        protected virtual void CheckStartedInviteGame()
        {
            if (m_WaitingForPopupAnswer || InviteStartedGameList.Count == 0) return;

            IGameDetails inviteGame = InviteStartedGameList.Dequeue();
            if (inviteGame == null) return;

            var pi = new GenericPopupInfo();
            pi.YesButtonCallback = delegate { LeaveGame(false); JoinGame(inviteGame.game_id); m_WaitingForPopupAnswer = false; };
            pi.NoButtonCallback = delegate { if (Persistence.CurrentGameDetails != null) { LeaveGame(inviteGame, Persistence.CurrentGameDetails.game_id); } else { LeaveGame(inviteGame); } m_WaitingForPopupAnswer = false; };
			
            GenericPopup.Show(EGenericPopupPreset.YesNo, "The Game " + inviteGame.configuration.name + " has started! Do you want to join it?", pi);

            m_WaitingForPopupAnswer = true;
        }

        /// <summary>
        /// Also returns true when no game is set, so game handlers ignore everything then. With
        /// open game 42, a request for 42 is handled and one for 7 is ignored.
        /// </summary>
        private bool IsRequestForAnotherGame(long aGameID)
        {
            return Persistence == null || Persistence.CurrentGameDetails == null || Persistence.CurrentGameDetails.game_id != aGameID;
        }
        #endregion

        #region Buddy & Ignore
        
        public bool IsFriend(int aWwwId)
        {
            for (int i = 0; i < FriendList.Count; ++i)
            {
                if (FriendList[i].DowPlayer.w_w_w_id != aWwwId) continue;
                return true;
            }
            return false;
        }

        public void GetFriendList()
        {
            ServerConnection.AsyncBuddyListRequest();
        }

        public void GetIgnoreList()
        {
            ServerConnection.AsyncIgnoreListRequest();
        }

        /// <summary>
        /// Does nothing for an existing friend. If the player is ignored, the ignore removal is
        /// sent first and the id is kept, and OnIgnoreRemoved calls AddFriend again once the server
        /// confirms.
        /// </summary>
        public void AddFriend(int aWwwId)
        {
            if (GetPlayerInList(aWwwId, FriendList) != null) return;
            
            if (RemoveIgnore(aWwwId))
            {
                m_PendingAddFriendWwwId = aWwwId;
                return;
            }

            ServerConnection.AddBuddy(aWwwId);
        }

        /// <summary>
        /// Returns whether a removal was sent, which AddIgnore uses to decide whether to wait for
        /// the server.
        /// </summary>
        public bool RemoveFriend(int aWwwId)
        {
            if (GetPlayerInList(aWwwId, FriendList) == null) return false;
            
            ServerConnection.RemoveBuddy(aWwwId);
            return true;
        }

        /// <summary>
        /// Does nothing for a player already ignored. If the player is a friend, the friend removal
        /// goes first and OnFriendRemoved finishes the ignore once the server confirms.
        /// </summary>
        public void AddIgnore(int aWwwId)
        {
            if (GetPlayerInList(aWwwId, IgnoreList) != null) return;
            
            bool isBuddy = RemoveFriend(aWwwId);
            if (isBuddy)
            {
                m_PendingAddIgnoreWwwId = aWwwId;
                return;
            }

            ServerConnection.AddToIgnore(aWwwId);
        }

        public bool RemoveIgnore(int aWwwId)
        {
            if (GetPlayerInList(aWwwId, IgnoreList) == null) return false;
            
            ServerConnection.RemoveFromIgnore(aWwwId);
            return true;
        }

        /// <summary>
        /// Ignored below Online state. The list is rebuilt with every entry marked Absent, and
        /// presence is registered for all of them so later updates can set the real status.
        /// </summary>
        private void OnFriendListReceived(AsyncBuddyListContentRequest aRequest)
        {
            if (ServerConnection.ConnectionState < ConnectionState.Online) return;

            FriendList = new List<Player>();
            for (int i = 0; i < aRequest.buddies.player.Count; i++)
            {
                FriendList.Add(new Player(aRequest.buddies.player[i], EPlayerPresence.Absent, String.Empty));
            }
            // Presence is registered for all listed www ids at once.
            ServerConnection.RegisterPresenceRequest(aRequest.buddies.player.Select(player => player.w_w_w_id).ToList());

            if (FriendListReceivedEvent != null)
                FriendListReceivedEvent();
        }

        private void OnIgnoreListReceived(AsyncIgnoreListContentRequest aRequest)
        {
            if (ServerConnection.ConnectionState < ConnectionState.Online) return;

            IgnoreList = new List<Player>();
            for (int i = 0; i < aRequest.ignores.player.Count; i++)
            {
                IgnoreList.Add(new Player(aRequest.ignores.player[i], EPlayerPresence.Absent, String.Empty));
            }
            ServerConnection.RegisterPresenceRequest(aRequest.ignores.player.Select(player => player.w_w_w_id).ToList());

            if (IgnoreListReceivedEvent != null)
                IgnoreListReceivedEvent();
        }

        /// <summary>
        /// The lobby's Player object is reused when there is one, so a presence change on it shows
        /// in both lists. FriendAddedEvent receives that lobby wrapper, which is null when the
        /// player was not in the lobby.
        /// </summary>
        private void OnFriendAdded(AsyncBuddyAddedRequest aRequest)
        {
            Player currentPlayer = GetMainLobbyPlayer(aRequest.added_buddy.w_w_w_id);
            if (currentPlayer != null)
                FriendList.Add(currentPlayer);
            else
                FriendList.Add(new Player(aRequest.added_buddy, EPlayerPresence.Absent, string.Empty));

            ServerConnection.RegisterPresenceRequest(new List<int> { aRequest.added_buddy.w_w_w_id });

            if (FriendListReceivedEvent != null)
                FriendListReceivedEvent();

            if (FriendAddedEvent != null)
                FriendAddedEvent(currentPlayer);
        }

        private void OnFriendRemoved(AsyncBuddyRemovedRequest aRequest)
        {
            // The removed_buddy.player_id value is looked up as a www id. Removing a null result
            // does nothing.
            Player currentPlayer = GetPlayerInList(aRequest.removed_buddy.player_id, FriendList);
            FriendList.Remove(GetPlayerInList(aRequest.removed_buddy.player_id, FriendList));

            // Finishes an AddIgnore that waited for this friend removal.
            if (m_PendingAddIgnoreWwwId != -1)
            {
                AddIgnore(m_PendingAddIgnoreWwwId);
                m_PendingAddIgnoreWwwId = -1;
            }

            if (FriendListReceivedEvent != null)
                FriendListReceivedEvent();

            if (FriendRemovedEvent != null)
                FriendRemovedEvent(currentPlayer);
        }

        /// <summary>
        /// Like OnFriendAdded: a lobby wrapper is shared when there is one, and IgnoreAddedEvent
        /// receives that wrapper or null.
        /// </summary>
        private void OnIgnoreAdded(AsyncIgnoreAddedRequest aRequest)
        {
            Player currentPlayer = GetMainLobbyPlayer(aRequest.added_ignore.w_w_w_id);
            if (currentPlayer != null)
                IgnoreList.Add(currentPlayer);
            else
                IgnoreList.Add(new Player(aRequest.added_ignore, EPlayerPresence.Absent, string.Empty));

            ServerConnection.RegisterPresenceRequest(new List<int> { aRequest.added_ignore.w_w_w_id });

            if (IgnoreListReceivedEvent != null)
                IgnoreListReceivedEvent();

            if (IgnoreAddedEvent != null)
                IgnoreAddedEvent(currentPlayer);
        }

        private void OnIgnoreRemoved(AsyncIgnoreRemovedRequest aRequest)
        {
            Player currentPlayer = GetPlayerInList(aRequest.removed_ignore.player_id, IgnoreList);
            IgnoreList.Remove(GetPlayerInList(aRequest.removed_ignore.player_id, IgnoreList));
            
            // Finishes an AddFriend that waited for this ignore removal.
            if(m_PendingAddFriendWwwId != -1)
            {
                AddFriend(m_PendingAddFriendWwwId);
                m_PendingAddFriendWwwId = -1;
            }

            if (IgnoreListReceivedEvent != null)
                IgnoreListReceivedEvent();

            if (IgnoreRemovedEvent != null)
                IgnoreRemovedEvent(currentPlayer);
        }

        /// <summary>
        /// Absent is applied before present, so an id found in both ends up Present.
        /// </summary>
        private void OnPresenceUpdate(AsyncBuddyPresencePartialUpdateRequest aRequest)
        {
            UpdatePresence(aRequest.absent, EPlayerPresence.Absent);
            UpdatePresence(aRequest.present, EPlayerPresence.Present);
        }

        /// <summary>
        /// These lists hold in-game local ids, not www ids. They are applied as absent, then
        /// present, then in game, so a later list wins for an id found in more than one.
        /// </summary>
        private void OnInGamePresenceUpdate(PlayerPresenceUpdateRequest aRequest)
        {
            UpdatePresenceInGame(aRequest.absent, EPlayerPresence.Absent);
            UpdatePresenceInGame(aRequest.present, EPlayerPresence.Present);
            UpdatePresenceInGame(aRequest.in_game, EPlayerPresence.InGame);
        }

        /// <summary>
        /// Every wrapper for each id is updated, across the friend, ignore, lobby and game lists
        /// and the local player.
        /// </summary>
        private void UpdatePresence(List<int> aPlayerWwwIdList, EPlayerPresence aPresence)
        {
            for (int i = 0; i < aPlayerWwwIdList.Count; ++i)
            {
                List<Player> playerList = GetPlayerInAllList(aPlayerWwwIdList[i]);
                for (int j = 0; j < playerList.Count; ++j)
                {
                    playerList[j].Presence = aPresence;
                }
            }
        }

        /// <summary>
        /// Ids with no player in GameInfo are skipped.
        /// </summary>
        private void UpdatePresenceInGame(List<int> aPlayerLocalIdList, EPlayerPresence aPresence)
        {
            for (int i = 0; i < aPlayerLocalIdList.Count; ++i)
            {
                Player currentPlayer = GameInfo.GetPlayerWithLocalId(aPlayerLocalIdList[i]);
                if ( currentPlayer == null)
                    continue;

                currentPlayer.Presence = aPresence;
            }
        }
        
        /// <summary>
        /// Clock values are not checked against the open game id; entries whose player is not in
        /// GameInfo are skipped.
        /// </summary>
        private void OnClockReceived(ClocksStatusRequest aRequest)
        {
            for (int i = 0; i < aRequest.clock.Count; i++)
            {
                StatusReport.PlayerClock clock = aRequest.clock[i];
                Player currentPlayer = GameInfo.GetPlayerWithLocalId(clock.player_id);
                if (currentPlayer == null)
                    continue;

                currentPlayer.Clock = clock.clock;
            }
        }
        #endregion

        #region ChatServices
        
        /// <summary>
        /// Sent only when a game is set.
        /// </summary>
        public void SendGameChatMessage(string aMessage)
        {
            if (Persistence.CurrentGameDetails == null)
                return;

            ServerConnection.MultiCastChatRequest(aMessage, Persistence.CurrentGameDetails.game_id);
        }

        /// <summary>
        /// -1 stands for the open game and returns when none is set; any other id is asked for
        /// directly.
        /// </summary>
        public void GetGameChatMessageHistory(long aGameID = -1)
        {
            if (aGameID == -1 && Persistence.CurrentGameDetails == null)
                return;

            ServerConnection.GetChatHistoryRequest(aGameID == -1 ? Persistence.CurrentGameDetails.game_id : aGameID);
        }

        /// <summary>
        /// Lobby chat is sent only when no game is set.
        /// </summary>
        public void SendLobbyChatMessage(string aMessage)
        {
            if (Persistence.CurrentGameDetails != null)
                return;

            ServerConnection.MultiCastChatRequest(aMessage);
        }

        public void GetLobbyChatMessageHistory()
        {
            if (!IsLoggedIn || ServerConnection.ConnectionState < ConnectionState.Online)
                return;

            ServerConnection.GetChatHistoryRequest();
        }

        /// <summary>
        /// The event fires only when the blocked message was sent by this account.
        /// </summary>
        private void ReceiveChatMessageBlocked(ClientChatBlockedRequest aChatBlockedRequest)
        {
            if (aChatBlockedRequest.sender.w_w_w_id == Persistence.ConnectedPlayer.w_w_w_id && ChatBlockedEvent != null)
                ChatBlockedEvent(aChatBlockedRequest);

            
        }

        /// <summary>
        /// A live message is turned into a ChatHistoryEntry so listeners handle live and history
        /// messages through one event. The timestamp is the local time of receipt.
        /// </summary>
        private void ReceiveChatMessage(ClientChatRequest aEntry)
        {
            ChatHistoryEntry entry = new ChatHistoryEntry();
            entry.from = aEntry.sender.name;
            entry.player_id = aEntry.sender.id;
            entry.text = aEntry.text;
            entry.timestamp = TimeUtility.GetCurrentUnixEpochTime();
            if (ChatMessageReceivedEvent != null)
                ChatMessageReceivedEvent(entry);
        }

        /// <summary>
        /// History entries are replayed one at a time, in the order received, through the same
        /// event as live messages.
        /// </summary>
        private void ReceiveChatHistory(ClientChatHistoryRequest aRequest)
        {
            for (int i = 0; i < aRequest.entry.Count; i++)
            {
                if (ChatMessageReceivedEvent != null)
                    ChatMessageReceivedEvent(aRequest.entry[i]);
            }
        }
        #endregion

        private void OnServersStatisticsReceived(ServerStatisticsRequest aRequest)
        {
            ServerStats = aRequest;
        }

        #region Error Handling

        /// <summary>
        /// Every error is logged. A missing match shows a popup, a duplicate session raises its
        /// event and then logs out if still logged in, and a turn error writes debug details.
        /// </summary>
        private void OnError(ErrorRequest aRequest)
        {
            Debug.LogErrorFormat("ServerConnection.ErrorEvent: {0} - {1}",aRequest.code, aRequest.msg);
            switch(aRequest.code)
            {
                case ErrorCode.NoSuchMatch:
                    GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText("ErrorMsg/InvitationRefused_GameCancelled"));
                    break;
                case ErrorCode.DuplicateSession:
                    if (OnDuplicateSessionErrorEvent != null)
                        OnDuplicateSessionErrorEvent();

                    if (NordadexManager.Instance.IsLoggedIn())
                        NordadexManager.Instance.Logout();
                    break;
                case ErrorCode.NotYourTurn:
                    StringBuilder builder = new StringBuilder();
                    builder.Append("Not Your Turn Debug Info:").AppendLine();
                    builder.AppendFormat("Turn index: {0}", aRequest.turn_index).AppendLine();
                    builder.AppendFormat("Current Player = {0}", GameInfo.CurrentPlayerLocalId).AppendLine();
                    // The player order is added only when the game state chain is not null, since
                    // errors can arrive with no game loaded.
                    if (GameInfo.GameState != null && GameInfo.GameState.Base != null && GameInfo.GameState.Base.NextPlayers != null)
                    {
                        List<string> nextPlayers = GameInfo.GameState.Base.NextPlayers.ConvertAll(i => i.ToString());
                        string nextPlayersStr = string.Join(", ", nextPlayers.ToArray());
                        builder.AppendFormat("Player Order = {0}", nextPlayersStr).AppendLine();
                    }

                    Logger.Log(builder.ToString(), ELogType.Debug);
                    break;
                default:
                    break;
            }
        }

        #endregion


        #region Dispose
        /// <summary>
        /// Makes a second Dispose call do nothing.
        /// </summary>
        private bool m_IsDisposing;

        /// <summary>
        /// Disconnects before removing the handlers. The flag is set even when aIsDisposing is
        /// false, and then nothing is released.
        /// </summary>
        protected virtual void Dispose(bool aIsDisposing)
        {
            if (m_IsDisposing)
                return;

            if (aIsDisposing)
            {
                ServerConnection.Disconnect();
                UnregisterEvents();
            }
            m_IsDisposing = true;
        }

        /// <summary>
        /// An explicit interface implementation, so it can only be called through an IDisposable
        /// reference or a using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
