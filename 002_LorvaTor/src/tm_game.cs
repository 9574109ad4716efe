/*
 * Runs one match inside the game scene. Start takes GameInfo from the server connection, builds
 * the seeded services, registers this object with GameManager, may start a tutorial or cheat
 * setup, and launches a coroutine that creates game data, shows the HUD, initializes the board,
 * starts each player and only then creates ScoreManager, the action event player and GameFlow.
 * InitializationComplete, set at the end of that coroutine, gates GameFlow.Update. Other systems
 * reach the shared services through the getters, and QuitGame stops the flow, notifies the server
 * or local save and unloads the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;
using Audio = LorvaTor.Audio;
using LoggerModule = LorvaTor.LoggerModule;

public class TM_Game : MonoBehaviour, IServiceProvider
{
    public TM_GameData                                              GameData                    { get; private set; }

    /// <summary>
    /// Raised inside CreateGameData after variant start values are applied but before action cards
    /// and corporations are set; OnCreateGameDataComplete follows once they are.
    /// </summary>
    public System.Action                                            OnCreateGameData            = null;
    public System.Action                                            OnCreateGameDataComplete    = null;
    public System.Action                                            OnGameStart                 = null;
    public System.Action                                            OnGameLeft                  = null;

    public HexagonalBoard                                           Board;
    public TM_GameInfo                                              GameInfo;
    public bool                                                     InitializationComplete      { get; private set; }
    public bool                                                     IsReplayDisabled;

    [Header("Camera")]
    public PerspectiveCameraController                              CameraController;

    public PlayerLoggerController                                   PlayerLogger                { get; private set; }
    public ScoreManager                                             ScoreManager                { get; private set; }
    [HideInInspector]
    public HUDScreen                                                HUD;

    [Header("Other")]

    public GameFlow                                                 GameFlow                    = new GameFlow();

    private Coroutine                                               InitializationCoroutine;
    private float                                                   m_GameTotalTime;
    private float                                                   m_GainedFocusStartTime;
    private RandomGeneratorService                                  m_RandomService;
    private TM_EventHistory                                         m_EventHistory;
    private TM_EventProvider                                        m_EventProvider;
    private SimultaneousTurnBuffer                                  m_SimultaneousTurnBuffer;
    private StashGameDataService                                    m_StashGameDataService;
    private RequestedPlayerService                                  m_RequestedPlayerToPlay;
    private OnlineSynchronizationService                            m_OnlineSynchronizationService;
    private GameActionEventPlayer                                   m_GameActionEventPlayer;

    private void Start()
    {
        LoggerModule.Logger.Log("Creating new Game", ELogType.DataInitialization);
        // Must run first: it assigns GameInfo, which the seed log and every later step read.
        InitializeServices();
        Debug.Log("Game seed:" + GameInfo.GameSeed);

        if (GameInfo.IsSoloModeGame())
            GameInfo.SetGameAsSoloModeGame();

        PlayerLogger = new PlayerLoggerController();

        // The coroutine's game data setup reads GameInfo through GameManager.Instance.Game, so
        // this call precedes it.
        GameManager.Instance.SetCurrentGame(this);

        if (GameInfo.LocalGameSave != null)
        {
            if (GameInfo.LocalGameSave.IsTutorial)
                TM_TutorialManager.Instance.StartTutorial();
            else if                             (GameInfo.LocalGameSave.GameVariant == EGameVariant.Cheat1)
                DebugInitGameCheats.StartCheatGame();
        }

        // StartCoroutine runs the coroutine synchronously up to its first yield, so game data and
        // the HUD already exist when the lines after this call run; the callback, which hides the
        // loading screen, starts music and logs the match start, fires only after the board and
        // players are ready.
        InitializationCoroutine                 = StartCoroutine(InitializeGameCoroutine(() =>
        {
            LoggerModule.Logger.Log("Attempting to Hide Loading Screen", ELogType.DataInitialization);
            (ScreenManager.Instance.GetScreen(EScreen.LoadingScreen) as LoadingScreen)?.FadeScreenOut(null);

            StartGameMusic();

            TM_AmplitudeManager.Instance.LogMatchStartEvent();
        }));

        // Only offline games without an existing save create a new local save here.
        if (!GameInfo.IsOnline && GameInfo.LocalGameSave == null)
            SaveGameManager.Instance.CreateLocalGame(GameInfo);

        // Opens the first focus interval that OnApplicationFocus later closes into
        // m_GameTotalTime.
        m_GainedFocusStartTime                  = Time.time;

        OnGameStart?.Invoke();
    }

    private void InitializeServices()
    {
        GameInfo                                = TM_NordadexManager.Instance.ServerConnection.GameInfo;
        // Unity's global Random is seeded with the same GameSeed as the service generator.
        m_RandomService                         = new RandomGeneratorService(GameInfo.GameSeed);
        UnityEngine.Random.InitState(GameInfo.GameSeed);
        m_EventHistory                          = new TM_EventHistory();
        m_EventProvider                         = new TM_EventProvider();
        m_SimultaneousTurnBuffer                = new SimultaneousTurnBuffer();
        m_StashGameDataService                  = new StashGameDataService();
        m_RequestedPlayerToPlay                 = new RequestedPlayerService { PlayerID = GameInfo.CurrentPlayerLocalId };
        m_OnlineSynchronizationService          = new OnlineSynchronizationService { IsActionSynchronized = true, IsGameStateSynchronized = true };
    }

    private void OnDestroy()
    {
        // InitializationCoroutine is cleared when initialization finishes, so this branch,
        // including the music stop, only runs when the object is destroyed mid-initialization.
        if (InitializationCoroutine != null)
        {
            StopCoroutine(InitializationCoroutine);

            StopGameMusic();
        }
    }

    public void Update()
    {
        if (InitializationComplete)
            GameFlow.Update();
    }

    private void OnApplicationFocus(bool aFocus)
    {
        if (aFocus)
        {
            m_GainedFocusStartTime              = Time.time;
        }
        else
        {
            // Adds the time spent focused since the last gain, e.g. focus gained at 10 s and lost
            // at 70 s adds 60 s.
            m_GameTotalTime                     += (Time.time - m_GainedFocusStartTime);
        }
    }

    private IEnumerator InitializeGameCoroutine(Action aCallback)
    {
        LoggerModule.Logger.Log("InitializeGameCoroutine", ELogType.DataInitialization);
        // The generation order comes from the state's NextPlayers and is set before any game data
        // is built.
        GameInfo.SetGenerationOrder(GameInfo.GameState.Base.NextPlayers);
        CreateGameData();

        HUDScreenInitInfo       initInfo        = new HUDScreenInitInfo
        {
            Game                                = this,
            GameDataSet                         = GameManager.Instance.DataSet,
        };

        HUD                                     = ScreenManager.Instance.ShowScreen(EScreen.HUDScreen, string.Empty, initInfo) as HUDScreen;

        // Waits for the board to finish initializing from the new board data before players begin.
        yield return Board.Initialize(GameData.BoardData);

        LoggerModule.Logger.Log("Board Initialized", ELogType.StateMachine);

        List<int>                   playerIDs   = GameInfo.GetPlayersLocalIDs();

        for (int i = 0; i < playerIDs.Count; i++)
        {
            int                     playerID    = playerIDs[i];

            TM_Player player = GameInfo.GetPlayerWithLocalId(playerID);
            player.Begin(this);
        }

        // ScoreManager captures GameData and GameInfo when constructed, so it must come after
        // CreateGameData.
        ScoreManager                            = new ScoreManager(this);

        m_GameActionEventPlayer                 = new GameActionEventPlayer(this);

        GameFlow.Initialize(this);
        // From here Update starts driving GameFlow; clearing the coroutine handle tells OnDestroy
        // there is nothing left to stop.
        InitializationComplete                  = true;
        InitializationCoroutine                 = null;

        aCallback?.Invoke();
    }

    public void ForceSetGameData(TM_GameData aGameData)
    {
        // Copies into the existing GameData object instead of replacing the reference, so objects
        // holding that reference, such as ScoreManager, see the new data.
        GameData.Copy(aGameData);
    }

    private void CreateGameData()
    {
        GameData                                = new TM_GameData(GameManager.Instance.DataSet, GameInfo.GetPlayersLocalIDs());

        // Starting terraforming rating and production are applied before OnCreateGameData, so
        // listeners see them.
        SetupGameVariantStartData();

        OnCreateGameData?.Invoke();

        GameData.SetActionCards(GameManager.Instance.DeckMap.GetUsedDecks(GameInfo.GameVariantInfo.CardDecksUsed), GameInfo.GameVariantInfo.CardsToAvoidInDeck);
        GameData.SetCorporations(GameManager.Instance.DeckMap.GetUsedCorporationDecks(GameInfo.GameVariantInfo.CorporationDecksUsed));

        OnCreateGameDataComplete?.Invoke();
    }

    private void SetupGameVariantStartData()
    {
        foreach (var playerBoardData in GameData.PlayerBoardData)
        {
            // Every player gets the same variant starting rating and initial production level.
            playerBoardData.Value.SetTerraformingRating(GameManager.Instance.Game.GameInfo.GameVariantInfo.StartingTerraformingRating);

            playerBoardData.Value.ResourceBank.SetAllStartingProductionResourceValue(GameManager.Instance.Game.GameInfo.GameVariantInfo.InitialProductionLevel);
        }
    }

    private void StartGameMusic()
    {
        LoggerModule.Logger.Log("StartGameMusic", ELogType.StateMachine);

        Audio.AudioInterface.PlayMusic("Music_Game", 1.0f, 0.0f, 0.0f);
    }

    private void StopGameMusic()
    {
        Audio.AudioInterface.StopMusic(2.0f);
    }

    public void QuitGame(bool aIsForfeit = false, EScreen aScreenToGoTo = EScreen.BackgroundScreen)
    {
        // The flow is stopped before any server or scene teardown.
        GameFlow.Stop();

        // Online, a forfeit tells the server and adds the game ID to the ignore list, otherwise
        // the player only leaves; offline, only a forfeit deletes the local save, so a plain quit
        // keeps it.
        if (GameManager.Instance.Game.GameInfo.IsOnline)
        {
            if (aIsForfeit)
            {
                TM_NordadexManager.Instance.ServerConnection.ForfeitGame();
                ApplicationManager.Instance.AddGameToIgnore(GameManager.Instance.Game.GameInfo.GameID);
            }
            else
            {
                TM_NordadexManager.Instance.ServerConnection.LeaveGame(true);
            }
        }
        else
        {
            if (aIsForfeit)
                SaveGameManager.Instance.RemoveLocalGame(GameInfo.LocalGameSave);
        }

        // Resets the connection's GameInfo before OnGameLeft listeners run and before the game is
        // ended and the scene unloaded.
        NordadexManager.Instance.ServerConnection.GameInfo.Reset();

        OnGameLeft?.Invoke();

        GameManager.Instance.EndCurrentGame();

        ScreenManager.Instance.HideAllScreens();
        SceneManager.Instance.UnloadScene(EScene.Gamescene);

        // An EScreen value that is not a defined member skips showing any screen after the unload.
        if (Enum.IsDefined(typeof(EScreen), aScreenToGoTo))
            ScreenManager.Instance.ShowScreen(aScreenToGoTo);
    }

    #region Player Getters
    public int GetPlayerConversionCost(int aPlayerLocalID, EResourceType aResourceType)
    {
        TM_PlayerBoardData                          playerBoardData         = GameData.GetPlayerBoardData(aPlayerLocalID);
        // Cost is the data set's base quantity minus the player's discount, e.g. 8 with a discount
        // of 2 gives 6.
        int                                         computedValue           = GameManager.Instance.DataSet.ConversionDataSet.GetConversionQuantityByResourceType(aResourceType) - playerBoardData.PassiveValues.ConversionDiscounts[aResourceType];

        return computedValue;
    }

    public int GetPlayerConversionCost(TM_Player aPlayer, EResourceType aResourceType)
    {
        int                                         playerLocalID           = GameInfo.GetLocalIDWithPlayer(aPlayer);

        return GetPlayerConversionCost(playerLocalID, aResourceType);
    }

    public int GetPlayerResourceToMegaCreditRate(int playerLocalID, EResourceType resourceType)
    {
        TM_PassiveValues                            passiveValues           = GameData.GetPlayerBoardData(playerLocalID).PassiveValues;
        int                                         baseValue               = GameManager.Instance.DataSet.ConversionDataSet.GetMegaCreditConversionByResourceType(resourceType);
        int                                         bonusValue              = passiveValues.GetResourceBonusValue(resourceType);

        // Rate is the base conversion plus the player's passive bonus, e.g. 2 + 1 = 3;
        // GetPlayerResourceToMegaCreditValue multiplies it by the quantity, so 4 units give 12.
        return baseValue + bonusValue;
    }

    public int GetPlayerResourceToMegaCreditValue(int playerLocalID, EResourceType resourceType, int resourceQuantity)
    {
        int                                         conversionRate          = GetPlayerResourceToMegaCreditRate(playerLocalID, resourceType);

        return resourceQuantity * conversionRate;
    }

    #endregion

    #region Game Functions

    public void ResetAllPlayerActionCachedValues()
    {
        List<int>                                   playerLocalIDs          = GameInfo.GetPlayersLocalIDs();

        for (int i = 0; i < playerLocalIDs.Count; i++)
        {
            int                                     playerLocalID           = playerLocalIDs[i];
            // Indexes board data by local ID, so every ID from GameInfo must have board data.
            PlayerActionBank                        playerAction            = GameData.PlayerBoardData[playerLocalID].PlayerActionBank;

            playerAction.ResetAllActionCachedValues();
        }
    }

    public float GetGameTime()
    {
        // With no focus loss yet the total is still 0, so it is replaced by Time.time and stored;
        // a first call at 100 s returns and keeps 100.
        if (m_GameTotalTime <= 0)
            m_GameTotalTime = Time.time;

        return m_GameTotalTime;
    }

    public TM_StateMachine GetCurrentStateMachine()
    {
        StateMachineDataSet dataSet = GameManager.Instance.DataSet.StateMachineDataSet;
        // The state machine is looked up by CurrentStateMachineID on every call, so GetState and
        // GetCondition follow whichever machine is current.
        return dataSet.GetStateMachine(GameInfo.CurrentStateMachineID);
    }

    public GameActionEventPlayer GetGameActionEventPlayer() { return m_GameActionEventPlayer; }
    public RandomGeneratorService GetRandomGeneratorService() { return m_RandomService; }
    public TM_EventHistory GetEventHistory() { return m_EventHistory; }
    public TM_EventProvider GetEventProvider() { return m_EventProvider; }
    public SimultaneousTurnBuffer GetSimultaneousTurnBuffer() { return m_SimultaneousTurnBuffer; }
    public StashGameDataService GetStashGameDataService() { return m_StashGameDataService; }

    public RequestedPlayerService GetRequestedPlayerToPlay() { return m_RequestedPlayerToPlay; }

    public TM_Game GetCurrentGame() { return this; }

    public TM_ServerConnectionHandler GetServerConnectionHandler() { return TM_NordadexManager.Instance.ServerConnection; }

    public OnlineSynchronizationService GetOnlineSynchronization() { return m_OnlineSynchronizationService; }

    #endregion

    #region IStateContainerService impl

    public TState GetState<TState>() where TState : class, LorvaTor.StateMachine.IState 
    {
        return GetCurrentStateMachine().GetState<TState>();
    }

    public TState GetState<TState>(Func<TState, bool> aPredicate) where TState : class, LorvaTor.StateMachine.IState
    {
        return GetCurrentStateMachine().GetState<TState>(aPredicate);
    }

    public TCondition GetCondition<TCondition>() where TCondition : LorvaTor.StateMachine.USerializableCondition
    {
        return GetCurrentStateMachine().GetCondition<TCondition>();
    }

    #endregion
}
