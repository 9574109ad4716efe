/*
 * Runs matchmaking against the server connection. Initialize subscribes to the game-list,
 * game-start and join-denied events, leaves any current game, and starts a coroutine that requests
 * the started-game list every m_TimeWaitPerReset seconds while no game has been found. Each list
 * received is scanned for a game to join. If none is found and the worker is neither hosting nor
 * joining, it creates its own game and keeps polling. When the loop ends, a hosted game is left
 * and a popup reports that no opponent was found.
 */
using com.zenmerix.@async;
using System.Collections;
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using UnityEngine;
using LorvaTor.LoggerModule;
using Logger = LorvaTor.LoggerModule.Logger;

public class MatchmakingWorker : MonoBehaviour
{
    private bool m_TimerExpired;
    private bool m_CreatedGame;
    private bool m_JoinedGame;
    /// <summary>
    /// Once this is set, no more lists are requested; OnJoinGameDenied clears it again.
    /// </summary>
    private GameDetails m_FoundGame;
    private float m_TimeWaitPerReset;
    private GameConfigurationData m_CreatedGameConfig;

    public void Initialize(float aTimeWaitPerReset)
    {
        m_TimeWaitPerReset = aTimeWaitPerReset;
        MonoSingleton<NordadexManager>.Instance.ServerConnection.GameListReceivedEvent += GameListReceived;
        MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo.Reset();
        MonoSingleton<NordadexManager>.Instance.ServerConnection.GameStartEvent += OnGameStarted;
        MonoSingleton<NordadexManager>.Instance.ServerConnection.OnJoinGameDenied += OnJoinGameDenied;
       
        if (MonoSingleton<NordadexManager>.Instance.ServerConnection.IsInGame())
        {
            MonoSingleton<NordadexManager>.Instance.ServerConnection.LeaveGame(true);
        }

        // The coroutine is started by name so that Stop can end it by passing the same string to
        // StopCoroutine.
        StartCoroutine("ParseAvailableGamesCoroutine");
    }

    public void Stop()
    {
        StopCoroutine("ParseAvailableGamesCoroutine");
        MonoSingleton<NordadexManager>.Instance.ServerConnection.GameListReceivedEvent -= GameListReceived;
    }

    private void OnGameStarted(GameConfigurationData aConfigData)
    {
        // The event is logged only while this worker is hosting or joining.
        if (m_CreatedGame || m_JoinedGame)
        {
            Logger.Log("RECEIVED GAME STARTED EVENT!!", ELogType.Online);
        }
    }

    private void OnDestroy()
    {
        // The game-list handler is removed in Stop; only the other two handlers are removed here,
        // and only if the manager still exists.
        if (MonoSingleton<NordadexManager>.IsInstantiated)
        {
            MonoSingleton<NordadexManager>.Instance.ServerConnection.GameStartEvent -= OnGameStarted;
            MonoSingleton<NordadexManager>.Instance.ServerConnection.OnJoinGameDenied -= OnJoinGameDenied;
        }
    }

    private void GameListReceived()
    {
        List<GameDetails> gameDetails = MonoSingleton<NordadexManager>.Instance.ServerConnection.GameList;
        Logger.Log("Received gamelist [total of " + (gameDetails != null ? gameDetails.Count : 0) + "]", ELogType.Online);
        if (gameDetails != null)
        {
            for (int i = 0; i < gameDetails.Count; i++)
            {
                if (gameDetails[i] != null && CanJoinGame(gameDetails[i]))
                {
                    Logger.Log("Will Attempt to join game ", ELogType.Online);
                    // When this worker already hosts a game, two hosts can find each other, and
                    // Priority decides which one joins. Example: own priority 3 against found 5
                    // gives 3 < 5, so that game is skipped. Own 5 against found 3, or a tie, leads
                    // to joining.
                    if (m_CreatedGame)
                    {
                        GameConfigurationData foundConfig = ByteConverter.ByteArrayToObject<GameConfigurationData>(gameDetails[i].configuration.data);
                        Logger.Log("My priority: " + m_CreatedGameConfig.Priority + ", their priority: " + foundConfig.Priority, ELogType.Online);
                        if (m_CreatedGameConfig.Priority < foundConfig.Priority)
                        {
                            Logger.Log("Timestamp smaller, not joining this game", ELogType.Online);
                            continue;
                        }
                    }
                    Logger.Log("Found game to join", ELogType.Online);
                    m_FoundGame = gameDetails[i];
                    // The hosted or pending game is left before joining another. Only
                    // m_CreatedGame is reset here because m_JoinedGame is set again just below.
                    if (m_CreatedGame || m_JoinedGame)
                    {
                        MonoSingleton<NordadexManager>.Instance.ServerConnection.LeaveGame(true);
                        m_CreatedGame = false;
                    }
                    MonoSingleton<NordadexManager>.Instance.ServerConnection.JoinGame(m_FoundGame.game_id, string.Empty);
                    m_JoinedGame = true;
                    // The first acceptable game wins; the rest of the list is not examined.
                    return;
                }
            }
        }

        // A game is created only when nothing was joined, nothing is already hosted and the
        // connection reports no current game.
        if (!m_CreatedGame && !m_JoinedGame && !MonoSingleton<NordadexManager>.Instance.ServerConnection.IsInGame())
        {
            Logger.Log("Creating a game", ELogType.Online);
            m_CreatedGame = true;
            CreateGame();
        }
    }

    private void OnJoinGameDenied(LobbyJoinDeniedRequest aDeniedRequest)
    {
        Logger.Log("Join Game Denied " + aDeniedRequest.cause.ToString(), ELogType.Online);
        // Clearing m_FoundGame lets the coroutine request lists again, so a later list can pick
        // another game or lead to creating one.
        MonoSingleton<NordadexManager>.Instance.ServerConnection.LeaveGame(true);
        m_JoinedGame = false;
        m_FoundGame = null;
    }

    /// <summary>
    /// Checks run in this order: not the current game, not full, not one the connected player is
    /// already in, and not empty. The first failed check returns false. Example: with max_players 2
    /// and 2 players listed, the game is full.
    /// </summary>
    private bool CanJoinGame(GameDetails aGameDetails)
    {
        // Disallow joining a game id equal to the current game
        if (MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.CurrentGameDetails != null &&
            MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.CurrentGameDetails.game_id == aGameDetails.game_id)
        {
            return false;
        }

        if (aGameDetails.players.Count >= aGameDetails.configuration.max_players)
        {
            return false;
        }

        // Disallow multiple games created by the same player, as it can happend on NoATM/No bundle version and result in games where only the creator plays
        if (MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.ConnectedPlayer != null)
        {
            if (aGameDetails.players.Exists(p => p != null && p.w_w_w_id == MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id))
            {
                return false;
            }
        }

        // Disallow games with no players
        if (aGameDetails.players.Count == 0)
        {
            return false;
        }

        return true;
    }

    public void CreateGame()
    {
        TM_GameInfo gameInfo = TM_NordadexManager.Instance.ServerConnection.GameInfo;
        Logger.Log("Creating game info", ELogType.Online);
        gameInfo.IsOnline = true;
        gameInfo.CreatePlayer(null, 1, EAgentType.Human, EPlayerPresence.Absent, string.Empty);
        gameInfo.CreatePlayer(null, 2, EAgentType.Human, EPlayerPresence.Absent, string.Empty);

        List<int> playerOrder = new List<int>();
        // Builds seat ids from 1 up to the player count, for example [1, 2], and runs them through
        // Shuffle to get the order sent to the server.
        for (int i = 1; i <= MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo.GetPlayerCount(); ++i)
        {
            playerOrder.Add(i);
        }
        playerOrder.Shuffle();


        OnlineGameParameters settings = MonoSingleton<ApplicationManager>.Instance.Configuration.OnlineGameParameters;
        // The stored settings take the GetSafeGameName result, so that name is both kept in the
        // configuration and sent.
        settings.GameName = OnlineGameParameters.GetSafeGameName(settings.GameName);

        // An IsDraftVariantGame of zero selects the standard state machine; any other value
        // selects the draft one.
        gameInfo.CurrentStateMachineID = settings.IsDraftVariantGame  == 0 ? EStateMachine.OnlineStandard : EStateMachine.OnlineStandardDraft;

        // The configuration returned by CreateGame is kept so that its Priority can be compared in
        // GameListReceived.
        Logger.Log("Send server game create", ELogType.Online);
        // Send create command
        m_CreatedGameConfig = MonoSingleton<NordadexManager>.Instance.ServerConnection.CreateGame(
            settings.GameName, playerOrder, false, 0, 0, false,
            OnlineGameParameters.AllowedTimes[settings.GameTime].Item2, string.Empty, null, false, true);
        Logger.Log("Managed to create game", ELogType.Online);
    }

    /// <summary>
    /// To not stress server, reload gamelist at a fix interval
    /// </summary>
    /// <returns></returns>
    private IEnumerator ParseAvailableGamesCoroutine()
    {
        while (!m_TimerExpired)
        {
            // No list is requested while a join is pending.
            if (m_FoundGame == null)
            {
                MonoSingleton<NordadexManager>.Instance.ServerConnection.GetStartedGameList();
            }
            yield return new WaitForSeconds(m_TimeWaitPerReset);
        }

        // no games at the moment, leave temporary game
        if (m_CreatedGame)
        {
            // A hosted game that nobody joined is left before the popup appears.
            MonoSingleton<NordadexManager>.Instance.ServerConnection.LeaveGame(true);
            m_CreatedGame = false;
        }

        GenericPopup.Show(EGenericPopupPreset.CancelOnly, LocalizationInterface.GetLocalizedText("Menus/Create"),
            LocalizationInterface.GetLocalizedText("ErrorMsg/UnableToFindOpponent"), new GenericPopupInfo{YesButtonCallback = (() =>
            {
                // The popup's button goes back through the matchmaking screen's back action.
                MonoSingleton<ScreenManager>.Instance.GetScreen(EScreen.MatchmakingScreen).OnBackButtonClick();
            })});
    }
}
