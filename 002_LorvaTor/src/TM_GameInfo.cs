/*
 * Session info for this game: it owns the players keyed by position, the shared random seed, the
 * game variant and the state-machine ID, and it creates the TM_GameState. An instance is built
 * fresh (a reset that draws a new seed), rebuilt from a local save, or filled online from
 * GameConfigurationData. That data carries bytes made by GetGameInfoByteData, so seed, variant and
 * state machine match on both clients. Turns advance through ChangePlayerToNextPlayer, which
 * cycles the game state and then refreshes the next players and who may play. The other helpers
 * classify the session as solo, pass and play or online, and build analytics strings.
 */
using System.Collections.Generic;
using System.Linq;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using com.zenmerix.async;
using LorvaTor;
using LorvaTor.EltaVio;
using UnityEngine;
using Logger = LorvaTor.LoggerModule.Logger;

public class TM_GameInfo : GameInfo
{
    /// <summary>
    /// Simple wrapper class containing all the information necessary to create a Terraforming Mars game.
    /// </summary>
    [System.Serializable]
    public class TM_GameInfoData
    {
        #region Public Fields

        /// <summary>
        /// Stored as plain ints; GameVariant and StateMachineID hold enum values that are cast back
        /// when read.
        /// </summary>
        public int GameSeed;
        public int GameVariant;
        public int StateMachineID;
        
        #endregion 
    }

    /// <summary>
    /// Unique, randomly-generated value that will be used as the random-generation seed that both
    /// clients will use for the entire duration of the game for things like card draw, highlighted milestones, etc.
    /// </summary>
    public int GameSeed { get; private set; }

    /// <summary>
    /// Arrangement of players used when generating the random seed for both clients. This is important because we
    /// need the same amount of random generations for both clients. So extra generations need to take place for
    /// the opponent player.
    /// </summary>
    public List<int> GenerationPlayerOrder { get; private set; }

    /// <summary>
    /// Store the information related to a specific game variant this game should have
    /// </summary>
    public GameVariantDataInfo GameVariantInfo { get; private set; }

    public bool IsCustomGame;

    /// <summary>
    /// Store all the information related to the current custom game in progress (or null if not in progress/found)
    /// </summary>
    private TM_CustomSetupData m_CustomSetupData;
    public LocalGameSave LocalGameSave;

    public ELaunchMethod LaunchMethod;

    public EStateMachine CurrentStateMachineID;

    /// <summary>
    /// An active tutorial overrides the stored setup; the setter still writes the field, which the
    /// getter returns again once no tutorial is active.
    /// </summary>
    public TM_CustomSetupData CustomSetupData
    {
        get
        {
            if (TM_TutorialManager.Instance.IsTutorialActive())
            {
                return TM_TutorialManager.Instance.CurrentTMTutorial.CustomSetupData;
            }

            return m_CustomSetupData;
        }
        set => m_CustomSetupData = value;
    }

    public TM_Player CurrentPlayer => (TM_Player) base.CurrentPlayer;

    /// <summary>
    /// Default constructor. 
    /// This is called on Offline flow failed or Cancel a config solo/PnP game
    /// </summary>
    public TM_GameInfo()
    {
        SetGameVariant(EGameVariant.BaseGame);
        // Reset sets BaseGame again and is where the fresh seed comes from.
        Reset();
    }

    /// <summary>
    /// Create a new instace of Game Info using data stored in the save
    /// </summary>
    /// <param name="aSaveGame"></param>
    public TM_GameInfo(LocalGameSave aSaveGame)
    {
        // Each saved local ID is used as the player position, so IDs must start at 1 to map onto
        // the color bank.
        foreach (LocalGameSavePlayerInfo t_PlayerInfo in aSaveGame.Players)
        {
            // Create a new Player with the player ID from the save
            TM_Player t_Player = (TM_Player) (object) CreatePlayer(null, t_PlayerInfo.PlayerLocalID, t_PlayerInfo.AgentType, EPlayerPresence.InGame);

            // If the player was an AI, set his AI level
            if (t_PlayerInfo.AgentType == EAgentType.AI)
            {
                ((TM_AIAgent) t_Player.Agent).SetAILevel(t_PlayerInfo.AILevel);
            }
        }
        
        //Set all the information of the save game to the game info
        SetGameVariant(aSaveGame.GameVariant);
        // A saved state replaces the current one; either way it is rebound to this info and
        // rewound to event 0.
        if (aSaveGame.GameState != null)
        {
            GameState = aSaveGame.GameState;
        }
        GameState.SetGameInfo(this);
        GameState.ForceSetCurrentEventIndex(0);
        GameState.SetStartingPlayerOrder(aSaveGame.StartingPlayerOrder);
        // The first entry of the saved starting order becomes the current player, so an empty
        // order throws.
        CurrentPlayerLocalId = aSaveGame.StartingPlayerOrder[0];
        GameSeed = aSaveGame.GameSeed;
        CurrentStateMachineID = aSaveGame.StateMachineID;
        LocalGameSave = aSaveGame;
    }

    /// <summary>
    /// Set a game variant
    /// </summary>
    /// <param name="aGameVariant"></param>
    public void SetGameVariant(EGameVariant aGameVariant)
    {
        GameVariantInfo = MonoSingleton<GameManager>.Instance.DataSet.GameVariantDataSet.GetGameVariantDataInfoByID(aGameVariant);
    }

    /// <summary>
    /// Set the game as a solo game
    /// </summary>
    public void SetGameAsSoloModeGame()
    {
        SetGameVariant(EGameVariant.SoloMode);
    }

    /// <summary>
    /// Generate a new Game Seed
    /// </summary>
    private void GenerateNewRandomSeed()
    {
        // Draws a non-negative value below int.MaxValue from a new System.Random, separate from
        // Unity's generator.
        GameSeed = new System.Random().Next();
    }

    /// <summary>
    /// Create a new Player instance and store it in the Game Info
    /// </summary>
    /// <param name="aDowPlayer">Player information from Nordadex</param>
    /// <param name="aPlayerPos">Position of the Player in the match (1 to 6)</param>
    /// <param name="aAgentType">Type of Agent controlling the player</param>
    /// <returns>The Player instance created (null if it failed)</returns>
    public override Player CreatePlayer(com.zenmerix.Player aDowPlayer, int aPlayerPos, EAgentType aAgentType,
        EPlayerPresence aPresence, string aName = "")
    {
        // The color index is the position minus one, e.g. position 1 takes color 0.
        EPlayerColor t_Color = MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorTypeAt(aPlayerPos - 1);
        TM_Player t_Player = (TM_Player) (object) AddPlayer(new TM_Player(aDowPlayer, aPresence, t_Color, aName), aPlayerPos, aAgentType);

        return t_Player;
    }

    /// <summary>
    /// Create a new instace of a Player, and set him as an AI
    /// </summary>
    /// <param name="aDowPlayer">Player information from Nordadex</param>
    /// <param name="aPlayerPos">Position of the Player in the match (1 to 6)</param>
    /// <param name="aAILevel">Level of the AI controlling this player</param>
    /// <returns>The Player instance created(null if it failed)</returns>
    public Player CreateAIPlayer(com.zenmerix.Player aDowPlayer, int aPlayerPos, EAILevel aAILevel,
        EPlayerPresence aPresence, string aName = "")
    {
        EPlayerColor t_Color = MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorTypeAt(aPlayerPos - 1);
        // AddPlayer with EAgentType.AI always installs a TM_AIAgent, so the cast below holds.
        TM_Player t_Player = (TM_Player) (object) AddPlayer(new TM_Player(aDowPlayer, aPresence, t_Color, aName), aPlayerPos, EAgentType.AI);
        ((TM_AIAgent) t_Player.Agent).SetAILevel(aAILevel);

        return t_Player;
    }

    /// <summary>
    /// Add a player to the game.
    /// NOTE : Should not be call outside of CreatePlayer, only stay as public for the Game Import Module
    /// </summary>
    /// <param name="aPlayer">Player to add</param>
    /// <param name="aPlayerPos">Position of the Player in the match (1 to 6)</param>
    /// <param name="aAgentType">Type of Agent controlling the player</param>
    /// <returns></returns>
    public override Player AddPlayer(Player aPlayer, int aPlayerPos, EAgentType aAgentType)
    {
        // Agent types other than Human and AI leave the player's Agent unchanged.
        switch (aAgentType)
        {
            case EAgentType.Human:
                aPlayer.Agent = new TM_HumanAgent(aPlayer);
                break;
            case EAgentType.AI:
                aPlayer.Agent = new TM_AIAgent(aPlayer);
                break;
        }

        // Indexer assignment replaces any player already at this position instead of throwing.
        _Players[aPlayerPos] = aPlayer;

        return aPlayer;
    }

    /// <summary>
    /// Serializes the game information for the network packets
    /// </summary>
    /// <returns>Returns the serialized data</returns>
    public override byte[] GetGameInfoByteData()
    {
        // Only seed, variant and state machine go into these bytes; the player order travels
        // separately in GameConfigurationData.
        TM_GameInfoData t_GameInfoData = new TM_GameInfoData
        {
            GameSeed = this.GameSeed,
            GameVariant = (int)this.GameVariantInfo.VariantType,
            StateMachineID = (int) CurrentStateMachineID
        };

        return ByteConverter.ObjectToByteArray(t_GameInfoData);
    }

    /// <summary>
    /// Reset the Game Info to default
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        LocalGameSave = null;
        SetGameVariant(EGameVariant.BaseGame);
        IsCustomGame = false;
        GenerateNewRandomSeed();
    }

    /// <summary>
    /// Fill some data using the StatusReport de serialization after the configuration was done
    /// </summary>
    /// <param name="aStatusReport">Status Report</param>
    [System.Obsolete("Use LoadGame instead.")]
    public override void PopulateDataOnStatusReport(StatusReport aStatusReport)
    {
        Logger.Log("PopulateDataOnStatusReport : " + aStatusReport.next_player_ids, ELogType.Online);
        // Only the player order from the configuration bytes is applied here.
        GameConfigurationData t_ConfigurationData = ByteConverter.ByteArrayToObject<GameConfigurationData>(aStatusReport.configuration.data);
        SetNextPlayers(t_ConfigurationData.PlayerOrder);
    }

    /// <summary>
    /// Set game info using the GameConfigurationData struct
    /// </summary>
    /// <param name="aGameData">Game configuration data</param>
    public void SetGameInfoByData(GameConfigurationData aGameData)
    {
        // Decodes the bytes built by GetGameInfoByteData, marks the session online and applies
        // seed, variant, state machine and player order.
        TM_GameInfoData t_GameInfo = GetGameInfoData(aGameData);

        IsOnline = true;
        GameSeed = t_GameInfo.GameSeed;
        SetGameVariant((EGameVariant)t_GameInfo.GameVariant);
        CurrentStateMachineID = (EStateMachine) t_GameInfo.StateMachineID;
        SetNextPlayers(aGameData.PlayerOrder);
        // The first player goes both to the game state's player cycle and to the current local ID.
        GameState.CyclePlayers(aGameData.FirstPlayer);
        CurrentPlayerLocalId = aGameData.FirstPlayer;
    }

    /// <summary>
    /// Get the game info data struct from the game configuration
    /// </summary>
    /// <param name="aGameData">Game Config</param>
    /// <returns>Game Info Data</returns>
    public TM_GameInfoData GetGameInfoData(GameConfigurationData aGameData)
    {
        byte[] t_ByteData = aGameData.GameInfoData;
      
        TM_GameInfoData t_GameInfo = ByteConverter.ByteArrayToObject<TM_GameInfoData>(t_ByteData);
        return t_GameInfo;
    }

    /// <summary>
    /// Get the local player instance
    /// </summary>
    /// <returns>The TM_Player instance</returns>
    public TM_Player GetMyPlayer()
    {
        // Offline, the current player is returned, so in pass and play this follows the turn.
        return IsOnline ? (TM_Player) (object) base.GetMyPlayer() : CurrentPlayer;
    }
    
    public List<int> GetPlayersLocalIDs() => _Players.Select(p => GetLocalIDWithPlayer(p.Value)).Cast<int>().ToList();

    protected override GameState CreateGameState()
    {
        return new TM_GameState(this);
    }

    /// <summary>
    /// Return true if there is more than one player in the game AND at least 2 players are human > PASS AND PLAY game
    /// </summary>
    /// <returns></returns>
    public bool IsPassAndPlayGame()
    {
        // E.g. two humans and one bot offline count as pass and play, while one human with bots
        // does not.
        return !IsOnline && _Players.Count > 1 && GetPlayerCountHuman() >= 2;
    }

    /// <summary>
    /// Returns true if the device was passed to a human for PASS AND PLAY games >> HUMAN PLAYER ONLY
    /// </summary>
    /// <param name="nextPlayerLocalId">Id of the next player</param>
    /// <returns></returns>
    public bool WasDevicePassedToHuman(int nextPlayerLocalId)
    {
        // Outside pass and play this is always false, even when the next player is human.
        if (!IsPassAndPlayGame()) return false;

        return GetPlayerWithLocalId(nextPlayerLocalId).Agent is HumanAgent;
    }

    /// <summary>
    /// Returns true if the current game is a solo game
    /// </summary>
    /// <returns></returns>
    public bool IsSoloModeGame()
    {
        // Counts every player, so one human with any bot is not solo mode.
        return _Players.Count == 1;
    }
    
    public bool IsDraftVariantGame()
    {
        return EStateMachineHelper.IsDraftVariantGame(CurrentStateMachineID);
    }

    /// <summary>
    /// Change the current player to the one specified by the 'aNextPlayerID' local ID
    /// </summary>
    /// <param name="aNextPlayerID"></param>
    public void ChangePlayerToNextPlayer(int aNextPlayerID)
    {
        Logger.Log("ChangePlayerToNextPlayer(" + aNextPlayerID + ")", ELogType.GameFlow);
        // The game state is cycled first; its next-player list is then copied back and the player
        // allowed to play is updated, so this info follows the game state.
        GameState.CyclePlayers(aNextPlayerID);

        SetNextPlayers(GameState.Base.NextPlayers);

        UpdateUserAllowedToPlay();
    }

    public void SetGenerationOrder(List<int> aOrder)
    {
        // Copies the list so later rotation does not change the caller's list.
        GenerationPlayerOrder = new List<int>(aOrder);
    }

    public TM_Player GetPlayerWithLocalId(int aLocalId)
    {
        return (TM_Player) base.GetPlayerWithLocalId(aLocalId);
    }

    public void ChangeGenerationOrder()
    {
        // Rotates left, e.g. [1, 2, 3] becomes [2, 3, 1]; an empty or unset list throws.
        GenerationPlayerOrder.Add(GenerationPlayerOrder.First());
        GenerationPlayerOrder.RemoveAt(0);
    }

    /// <summary>
    /// Returns the current number of turns that happened for the game.
    /// </summary>
    public int GetTurnIndex()
    {
        // The turn count is the number of PlayerChange events recorded in the game state.
        return GameState.GetEventCount<PlayerChange>();
    }


    /// <summary>
    /// Get the mode of the current game (Used in the event for the analytics)
    /// </summary>
    /// <returns>The game mode</returns>
    public string GetGameMode()
    {
        string t_GameMode;

        // Checked in this order, so an online game is never reported as solo whatever its player
        // counts.
        if (IsOnline)
        {
            t_GameMode = "online";
        }
        else if (IsSoloModeGame())
        {
            t_GameMode = "pure_solo";
        }
        else if (GetPlayerCountHuman() == 1)
        {
            t_GameMode = "solo";
        }
        else
        {
            t_GameMode = "passandplay";
        }

        return t_GameMode;
    }

    /// <summary>
    /// Get the number of human
    /// </summary>
    /// <returns>Number of human in a game</returns>
    public int GetPlayerCountHuman()
    {
        return _Players.Count(p => p.Value.Agent is HumanAgent);
    }

    /// <summary>
    /// Get the number of AI
    /// </summary>
    /// <returns>Number of AI in a game</returns>
    public int GetPlayerCountAI()
    {
        return _Players.Count(p => p.Value.Agent is AiAgent);
    }

    /// <summary>
    /// Get the play order of the current player
    /// </summary>
    /// <returns>Play order</returns>
    public int GetPlayerPlayOrder()
    {
        // One-based; returns 0 when the local player is not in the next-players list, since
        // IndexOf gives -1.
        return GameState.Base.NextPlayers.IndexOf(GetMyPlayerLocalId()) + 1;
    }

    /// <summary>
    /// Get the highest AI level in this game
    /// </summary>
    /// <returns>AI level</returns>
    public string GetHighestAILevel()
    {
        // Returns early because Max throws on an empty sequence.
        if (GetPlayerCountAI() == 0) return string.Empty;
        // Max compares the enum's underlying values and the winning level's name is returned
        // lower-cased; the cast holds because AddPlayer only creates TM_AIAgent bots.
        return _Players.Where(p => p.Value.Agent is AiAgent).Max(p => ((TM_AIAgent) p.Value.Agent).AILevel).ToString().ToLower();
    }
}
