/*
 * Tracks a match's players and turn: who the current player is and which user may act for that
 * turn. Offline, players are keyed by seat, and the seat is the local ID; online, local IDs are
 * server player IDs. LoadGame resets everything, restores the saved state and players, then sets
 * the turn order, whose first entry becomes CurrentPlayerLocalId. That setter recomputes
 * UserAllowedToPlayLocalID and raises OnCurrentPlayerChanged. Server reports and replacement
 * requests maintain the set of replaced players, whose turns go to an in-game proxy.
 */
namespace LorvaTor.EltaVio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using RentaBex.PlayReal.Plugin.Domain.GameState;

    using com.zenmerix.@async;

    using Newtonsoft.Json;

    using LorvaTor.LoggerModule;


    [Serializable]
    public class GameInfo
    {
        /// <summary>
        /// Stands for no player: no allowed user, no current player after Reset, and failed
        /// lookups. Seats start at 1, so it names no seat.
        /// </summary>
        public const int FORBIDDEN_PLAYER_ID = -1;

        [JsonIgnore]
        public Action<Player> OnCurrentPlayerChanged;

        /// <summary>
        /// Keyed by seat position, 1 to m_MaxPlayerCount as handed out by GetNextFreePlayerPos;
        /// offline the key doubles as the local ID.
        /// </summary>
        [JsonIgnore]
        protected Dictionary<int, Player> _Players = new Dictionary<int, Player>();

        [JsonProperty]
        protected GameConfiguration m_GameConfiguration;

        [JsonProperty]
        protected int m_MaxPlayerCount = 5;

        [JsonProperty]
        private int m_CurrentPlayerLocalId;

        /// <summary>
        /// Local IDs whose turns are not played by that player; online, when the current player is
        /// in here, a proxy plays.
        /// </summary>
        private HashSet<int> m_PlayersToReplace = new HashSet<int>();
        /// <summary>
        /// Players who came back during their own turn; they stay in the replaced set until
        /// RemoveResumingSynchronousPlayer takes them out.
        /// </summary>
        private HashSet<int> m_ResumingSynchronousPlayers = new HashSet<int>();

        #region Properties

        // Multiplayer IDs
        public long GameID { get; set; }

        public GameConfiguration GameConfiguration
        {
            get { return this.m_GameConfiguration; }
        }

        public virtual int CurrentPlayerLocalId
        {
            get
            {
                return this.m_CurrentPlayerLocalId;
            }
            set
            {
                // An unchanged value returns early, so neither the recomputation nor the event
                // runs.
                if ( value == this.m_CurrentPlayerLocalId ) return;

                this.m_CurrentPlayerLocalId = value;
                UpdateUserAllowedToPlay();

                if ( this.OnCurrentPlayerChanged != null )
                    this.OnCurrentPlayerChanged( CurrentPlayer );
            }
        }

        public Player CurrentPlayer
        {
            get { return GetPlayerWithLocalId( CurrentPlayerLocalId ); }
        }

        public bool IsOnline { get; set; }

        public int UserAllowedToPlayLocalID { get; protected set; }

        public GameState GameState;

        public bool ReloadingGame;

        #endregion // Properties

        public void RefreshReplacedPlayers(StatusReport aStatusReport)
        {
            this.m_PlayersToReplace.Clear();
            // The set is cleared before the turn changes, so the setter's recomputation sees no
            // replacements. The call at the end recomputes with the full set.
            this.CurrentPlayerLocalId = aStatusReport.turn_id;

            foreach (var forfeiter in aStatusReport.forfeiters)
            {
                this.m_PlayersToReplace.Add(forfeiter);
            }

            foreach (var timedOutPlayer in aStatusReport.timed_out_players)
            {
                this.m_PlayersToReplace.Add(timedOutPlayer);
            }

            // Players who left count as replaced only in synchronous games.
            if (aStatusReport.configuration.game_mode == GameConfiguration.GameMode.Synchronous)
            {
                foreach (var leftPlayer in aStatusReport.left_players)
                {
                    this.m_PlayersToReplace.Add(leftPlayer);
                }

                int myPlayerId = this.GetMyPlayerLocalId();

                if (this.CurrentPlayerLocalId == myPlayerId && this.IsPlayerResumingSynchronousGame(myPlayerId))
                {
                    this.ReplacePlayerByAI(myPlayerId);
                }
            }

            this.UpdateUserAllowedToPlay();
        }

        public void OnPlayerReplaced(PlayerReplacedRequest aRequest)
        {
            int playerId = aRequest.player_id;
            bool become_robot = aRequest.become_robot;

            // A robot takeover marks the player replaced. A return during the player's own turn
            // keeps them replaced as resuming, and any other return takes them out of the set at
            // once.
            if (become_robot)
            {
                this.ReplacePlayerByAI(playerId);
            }
            else
            {
                if (this.CurrentPlayerLocalId == playerId)
                {
                    this.AddResumingSynchronousPlayer(playerId);
                }
                else
                {
                    this.RemoveFromToReplace(playerId);
                }
            }
        }

        public void ReplacePlayerByAI(int aPlayerID)
        {
            this.m_PlayersToReplace.Add(aPlayerID);

            // Recomputes only when the replaced ID is the one currently allowed to play. If that
            // user was acting as proxy for a different current player, that player's resuming mark
            // is dropped. Dropping the mark also takes it out of the replaced set, so it can get
            // its own turn back.
            if (aPlayerID == this.UserAllowedToPlayLocalID)
            {
                if (aPlayerID != this.CurrentPlayerLocalId)
                {
                    this.RemoveResumingSynchronousPlayer(this.CurrentPlayerLocalId);
                }

                this.UpdateUserAllowedToPlay();
            }
        }

        private void RemoveFromToReplace(int aPlayerID)
        {
            if (!this.m_PlayersToReplace.Contains(aPlayerID)) return;

            this.m_PlayersToReplace.Remove(aPlayerID);
        }

        public void UpdateUserAllowedToPlay()
        {
            // Offline, the current player always plays its own turn; online, a replaced current
            // player hands the turn to a proxy.
            if (this.IsOnline && this.m_PlayersToReplace.Contains(this.CurrentPlayerLocalId))
            {
                this.UserAllowedToPlayLocalID = this.GetOnlineProxyForCurrentPlayer();
            }
            else
            {
                this.UserAllowedToPlayLocalID = this.CurrentPlayerLocalId;
            }

            string message = string.Format("The player allowed to play has changed: CurrentPlayerLocalId: {0}, UserAllowedToPlayLocalID: {1}", this.CurrentPlayerLocalId, this.UserAllowedToPlayLocalID);
            Logger.Log(message, ELogType.Debug);
        }

        private int GetOnlineProxyForCurrentPlayer()
        {
            // Picks the first player the dictionary yields that has a server player with another
            // ID, is InGame and is not replaced. For example, with player 3 current and replaced
            // and player 5 in game, the result is 5.
            var nextLocalDifferentPlayer = this._Players.Values
                .Where(player => player.DowPlayer != null
                            && player.DowPlayer.id != this.CurrentPlayerLocalId
                            && player.Presence == EPlayerPresence.InGame
                            && !this.m_PlayersToReplace.Contains(player.DowPlayer.id))
                .Select(player => player.DowPlayer.id)
                .FirstOrDefault();

            // FirstOrDefault gives 0 when nothing matches, and any result not above 0 becomes -1,
            // so no one may play.
            return nextLocalDifferentPlayer > 0 ? nextLocalDifferentPlayer : FORBIDDEN_PLAYER_ID;
        }

        public void ForbidLocalPlayerToPlay()
        {
            this.UserAllowedToPlayLocalID = FORBIDDEN_PLAYER_ID;
        }

        public bool AmIAllowedToPlay()
        {
            // Offline, my ID is the current player's, so this is true whenever the allowed user is
            // the current one.
            return this.GetMyPlayerLocalId() == this.UserAllowedToPlayLocalID;
        }

        private void AddResumingSynchronousPlayer(int aPlayerID)
        {
            this.ReplacePlayerByAI(aPlayerID);
            this.m_ResumingSynchronousPlayers.Add(aPlayerID);
        }

        private void RemoveResumingSynchronousPlayer(int aPlayerID)
        {
            if (!this.IsPlayerResumingSynchronousGame(aPlayerID)) return;

            this.m_ResumingSynchronousPlayers.Remove(aPlayerID);
            this.RemoveFromToReplace(aPlayerID);
        }

        public bool IsPlayerResumingSynchronousGame(int aPlayerID)
        {
            return this.m_ResumingSynchronousPlayers.Contains(aPlayerID);
        }

        public void ClearResumingSynchronousPlayers()
        {
            // Removes one ID per pass instead of using a foreach, because the set changes during
            // removal; each removal also takes the player out of the replaced set.
            while (this.m_ResumingSynchronousPlayers.Any())
            {
                var aPlayerID = this.m_ResumingSynchronousPlayers.First();
                this.RemoveResumingSynchronousPlayer(aPlayerID);
            }
        }

        public bool IsAsynchronousGame()
        {
            com.zenmerix.IGameDetails currentGame = MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.CurrentGameDetails;
            // False when the server has no current game.
            return (currentGame != null && currentGame.configuration.game_mode == GameConfiguration.GameMode.Asynchronous);
        }

        #region METHODS

        public GameInfo()
        {
            // Goes through the virtual factory so that subclasses can supply their own GameState.
            this.GameState = this.CreateGameState();
        }

        public virtual void Reset()
        {
            this.IsOnline = false;
            this.ReloadingGame = false;

            this._Players.Clear();
            this.m_PlayersToReplace.Clear();
            this.m_ResumingSynchronousPlayers.Clear();

            this.m_GameConfiguration = null;
            this.GameID = 0;
            this.GameState = new GameState(this);
            // Set last, after players are cleared, so the event (raised unless the ID was already
            // -1) carries a null CurrentPlayer.
            this.CurrentPlayerLocalId = FORBIDDEN_PLAYER_ID;
        }

        public int GetMyPlayerLocalId()
        {
            // Offline, the current player counts as me, so whoever holds the turn is me.
            return this.IsOnline
                            ? MonoSingleton<NordadexManager>.Instance.ServerConnection.MyLocalId
                            : this.CurrentPlayerLocalId;
        }

        public void SetGameInfo(GameConfiguration aGameConfiguration, long aGameID)
        {
            this.m_GameConfiguration = aGameConfiguration;
            this.GameID = aGameID;
        }

        [Obsolete("Use LoadGame instead.")]
        public virtual void PopulateDataOnStatusReport( StatusReport aStatusReport )
        {
            Logger.Log( "PopulateDataOnStatusReport : " + aStatusReport.next_player_ids, ELogType.Online );

            this.SetNextPlayers( aStatusReport.next_player_ids );
        }

        public void SetNextPlayers( List<int> aNextPlayers )
        {
            Logger.Log("Setting next players -- Set Next Players=" + string.Join(", ", new List<int>(aNextPlayers).ConvertAll(i => i.ToString()).ToArray()), ELogType.Online);

            // Stores the caller's list itself, not a copy, so later rotation through GameState
            // changes it. The list must not be empty, since its first entry becomes the current
            // player.
            this.GameState.Base.NextPlayers = aNextPlayers;
            this.CurrentPlayerLocalId = GetFirstPlayerLocalId();
        }

        #region Player Element

        //Sync Game Initialization
        public void OnPlayerOnlineJoin( com.zenmerix.Player aDowPlayer )
        {
            Player freePlayerHuman = this.GetNextFreePlayerHuman();

            // Reuses the first human seat with no server player. A null server player, or no free
            // seat, creates a new absent human seat instead.
            if ( freePlayerHuman == null || aDowPlayer == null )
            {
                // Add new human player
                freePlayerHuman = this.CreatePlayer( aDowPlayer, EAgentType.Human, EPlayerPresence.Absent );
            }

            freePlayerHuman.DowPlayer = aDowPlayer;
        }

        public void OnPlayerOnlineLeave( com.zenmerix.Player aDowPlayer )
        {
            Player aPlayer = GetPlayerWithWwwId( aDowPlayer.w_w_w_id );
            if ( aPlayer != null )
                aPlayer.DowPlayer = null;

            // The seat stays; only its server player is detached. Once no seat has a server
            // player, everything resets.
            if ( this.IsGameEmpty() )
                Reset();
        }

        /// All funcs in our context are calls to Add
        public virtual Player CreatePlayer(com.zenmerix.Player aDowPlayer, EAgentType aAgentType, EPlayerPresence aPresence, string aName = "")
        {
            // Takes the lowest free seat; with all seats taken, the position is -1.
            return this.CreatePlayer( aDowPlayer, this.GetNextFreePlayerPos(), aAgentType, aPresence, aName);
        }

        public virtual Player CreatePlayer( com.zenmerix.Player aDowPlayer, int aPlayerPos, EAgentType aAgentType, EPlayerPresence aPresence, string aName = "" )
        {
            return this.AddPlayer( new Player( aDowPlayer, aPresence, aName ), aPlayerPos, aAgentType);
        }

        public virtual Player AddPlayer( Player aPlayer, EAgentType aAgentType )
        {
            return this.AddPlayer( aPlayer, this.GetNextFreePlayerPos(), aAgentType);
        }

        public virtual Player AddPlayer( Player aPlayer, int aPlayerPos, EAgentType aAgentType )
        {
            // Only Human and AI get a new agent, and setting an AI agent also makes the player
            // InGame. The seat is overwritten if it is already used.
            switch ( aAgentType )
            {
                case EAgentType.Human:
                {
                    aPlayer.Agent = new HumanAgent( aPlayer );
                    break;
                }
                case EAgentType.AI:
                {
                    aPlayer.Agent = new AiAgent( aPlayer );
                    break;
                }
            }

            this._Players[aPlayerPos] = aPlayer;

            return aPlayer;
        }

        public virtual void RemovePlayer( int aPlayerPos )
        {
            if ( !this._Players.ContainsKey( aPlayerPos ) ) return;
            this._Players.Remove( aPlayerPos );
        }

        public virtual void RemovePlayer( com.zenmerix.Player aDowPlayer )
        {
            RemovePlayer( GetPlayerPosWithWwwId( aDowPlayer.w_w_w_id ) );
        }

        public virtual void RemovePlayer( Player aPlayer )
        {
            // Needs a player with a server player, since the seat is found by its w_w_w_id.
            RemovePlayer( GetPlayerPosWithWwwId( aPlayer.DowPlayer.w_w_w_id ) );
        }

        public int GetMaxPlayer()
        {
            return this.m_MaxPlayerCount;
        }

        public Player GetMyPlayer()
        {
            foreach ( Player player in this._Players.Values )
            {
                if ( player.DowPlayer != null && player.DowPlayer.w_w_w_id == MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id )
                    return player;
            }

            return null;
        }

        public int GetLocalIDWithPlayer( Player aPlayer )
        {
            // Online, the server ID is returned directly; offline, the result is the seat whose
            // value is this same Player object.
            if ( this.IsOnline )
            {
                return aPlayer.DowPlayer.id;
            }

            foreach ( var player in this._Players )
            {
                if ( player.Value == aPlayer )
                {
                    return player.Key;
                }
            }

            return FORBIDDEN_PLAYER_ID;
        }

        public Player GetPlayerWithLocalId( int aLocalId )
        {
            if ( this.IsOnline )
            {
                foreach ( Player player in this._Players.Values )
                {
                    if ( player.DowPlayer == null || player.DowPlayer.id != aLocalId ) continue;
                    return player;
                }
            }
            else if ( this._Players.ContainsKey( aLocalId ) )
            {
                return this._Players[aLocalId];
            }

            return null;
        }

        public Player GetPlayerWithWwwId( int aWwwId )
        {
            foreach ( Player aPlayer in this._Players.Values )
            {
                if ( aPlayer.DowPlayer == null || aPlayer.DowPlayer.w_w_w_id != aWwwId ) continue;
                return aPlayer;
            }

            return null;
        }

        public int GetPlayerPosWithWwwId( int aWwwId )
        {
            foreach ( var aPlayerPair in this._Players )
            {
                if ( aPlayerPair.Value.DowPlayer == null || aPlayerPair.Value.DowPlayer.w_w_w_id != aWwwId ) continue;
                return aPlayerPair.Key;
            }

            return FORBIDDEN_PLAYER_ID;
        }

        #region Player Helper Methodes

        public int GetPlayerCount()
        {
            return this._Players.Values.Count;
        }

        public Player GetNextFreePlayerHuman()
        {
            foreach ( Player aPlayer in this._Players.Values )
            {
                if ( aPlayer.DowPlayer != null || !( aPlayer.Agent is HumanAgent ) ) continue;
                return aPlayer;
            }

            return null;
        }

        [Obsolete( "Use the generic version of this method instead." )]
        public bool IsPlayerAgentType( int aPlayerPos, Type aType )
        {
            if ( !this._Players.ContainsKey( aPlayerPos ) ) return false;

            return this._Players[aPlayerPos].Agent.GetType() == aType;
        }

        public bool IsPlayerAgentType<T>( int aPlayerPos ) where T : BaseAgent
        {
            if ( !this._Players.ContainsKey( aPlayerPos ) ) return false;

            // Unlike the obsolete Type overload, this also accepts subclasses of T.
            return this._Players[aPlayerPos].Agent is T;
        }

        #endregion

        public void UpdateCurrentPlayerClock()
        {
            // Each call subtracts one frame's unscaled time from the current player's clock.
            if ( this.CurrentPlayer == null ) return;

            this.CurrentPlayer.UpdateClock();
        }

        public int GetFirstPlayerLocalId()
        {
            return this.GameState.Base.NextPlayers[0];
        }

        #endregion // Player Element

		#region LOAD

        public void LoadGame(StatusReport aGameData, ServerConnectionHandler aServerConnectionHandler)
        {
            // Reset leaves IsOnline false, so lookups and the allowed user computed in this method
            // follow offline rules until the caller changes it.
            this.Reset();

            // Empty data keeps the fresh state. The Base setter overwrites the loaded NextPlayers,
            // which SetNextPlayers below replaces anyway.
            if ( aGameData.data != null && aGameData.data.Length > 0 )
                this.GameState.Base = aServerConnectionHandler.DeserializeProtoBufData<RentaBex.PlayReal.Plugin.Domain.GameState.GameStateBase>( aGameData.data );

            //Re-Add Players
            foreach ( com.zenmerix.Player aDowPlayer in aGameData.players )
            {
                EAgentType aAgentType = EAgentType.Human;
                EPlayerPresence aPlayerPresence = EPlayerPresence.Absent;
                // Bots are always InGame, but they get an AI agent only when ProxyPlayAi is set;
                // otherwise they keep a human agent.
                if ( aDowPlayer.is_bot )
                {
                    if ( MonoSingleton<NordadexManager>.Instance.ProxyPlayAi )
                        aAgentType = EAgentType.AI;

                    aPlayerPresence = EPlayerPresence.InGame;
                }

                // Seats follow server list order, e.g. three players take seats 1, 2 and 3.
                this.CreatePlayer( aDowPlayer, aAgentType, aPlayerPresence );
            }

            this.SetNextPlayers( aGameData.next_player_ids );
        }

        #endregion // LOAD

        public virtual byte[] GetGameInfoByteData()
        {
            return ByteConverter.ObjectToByteArray(this);
        }

        protected virtual GameState CreateGameState()
        {
            return new GameState(this);
        }

        #region Private Methodes

        private int GetNextFreePlayerPos()
        {
            // Returns the lowest unused seat, e.g. with seats 1 and 3 taken the result is 2;
            // returns -1 when all are taken.
            for ( int i = 1; i <= this.m_MaxPlayerCount; ++i )
            {
                if ( this._Players.ContainsKey( i ) ) continue;
                return i;
            }

            return -1;
        }

        private bool IsGameEmpty()
        {
            foreach ( Player aPlayer in this._Players.Values )
            {
                if ( aPlayer.DowPlayer != null ) return false;
            }

            // Also true when there are no seats at all.
            return true;
        }

        #endregion // Private Methodes

        #endregion // METHODS
    }
}
