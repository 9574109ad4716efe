/*
 * Lists open online games as GameInfoUI rows under GameListContainer, keyed by game id in
 * m_GameInfos. Start subscribes to the server connection's list and disconnect events and builds
 * the first list. Each received list first destroys the rows whose games are gone.
 * PopulateGameList then updates known rows and adds new ones that pass the save version check, the
 * filter and the player checks. Clicking a row joins that game, and m_HasJustJoinedGame decides
 * which analytics stop events OnDestroy logs.
 */
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.Audio;
using LorvaTor.Events;
using LorvaTor.LoggerModule;
using LorvaTor.ScreenModule;
using LorvaTor.Variables;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using LorvaTor.Audio;
using LorvaTor.Events;
using LorvaTor.LoggerModule;
using UnityEngine.Analytics;
using UnityEngine.Assertions;
using UnityEngine.UI;
using com.zenmerix;
using com.zenmerix.async;

public class ServerBrowserScreen : BaseScreen
{
    #region private serializable fields

    [Header("References")]
    [SerializeField] private RectTransform GameListContainer;

    [Header("Prefabs")]
    [SerializeField] private GameInfoUI GameInfoUIPrefab;

    #endregion

    #region private fields

    /// <summary>
    /// Stays null until the filter screen calls SetFilter; while it is null, IsInFilters accepts
    /// every game.
    /// </summary>
    private OnlineGameParameters m_Filter;

    /// <summary>
    /// Set only when a row is clicked, so OnDestroy can tell joining a game apart from leaving the
    /// browser.
    /// </summary>
    private bool m_HasJustJoinedGame;

    /// <summary>
    /// One row per game id, so a new list updates existing rows instead of creating duplicates.
    /// </summary>
    private Dictionary<long, GameInfoUI> m_GameInfos = new Dictionary<long, GameInfoUI>();

    #endregion

    #region MonoBehaviour methods

    private void Start()
    {
        TM_NordadexManager.Instance.ServerConnection.GameListReceivedEvent += OnGameListReceived;
        TM_NordadexManager.Instance.ServerConnection.DisconnectedFromServer += OnDisconnected;

        PopulateGameList();

        m_HasJustJoinedGame = false;
    }
    
    private void OnDestroy()
    {
        // Unsubscribing happens only while the manager still exists, so the manager is never
        // touched after it is gone.
        if (NordadexManager.IsInstantiated)
        {
            TM_NordadexManager.Instance.ServerConnection.GameListReceivedEvent -= OnGameListReceived;
            TM_NordadexManager.Instance.ServerConnection.DisconnectedFromServer -= OnDisconnected;
        }

        // Amplitude: log a table stop or a lobby stop
        if (TM_AmplitudeManager.IsInstantiated)
        {
            // A joined game ends only the lobby, with match_start; otherwise both the lobby and
            // the table are logged as quit.
            if (m_HasJustJoinedGame)
            {
                TM_AmplitudeManager.Instance.LogLobbyStopEvent("match_start");
            }
            else
            {
                TM_AmplitudeManager.Instance.LogLobbyStopEvent("quit");
                TM_AmplitudeManager.Instance.LogTableStopEvent("quit", String.Empty);
            }
        }
        
        base.OnDestroy();
    }

    #endregion

    #region Event listeners

    /// <summary>
    /// A lost connection ends both the lobby and the table with network_error.
    /// </summary>
    private void OnDisconnected()
    {
        if (TM_AmplitudeManager.IsInstantiated)
        {
            TM_AmplitudeManager.Instance.LogLobbyStopEvent("network_error");
            TM_AmplitudeManager.Instance.LogTableStopEvent("network_error", String.Empty);
        }
    }

    private void OnGameListReceived()
    {
        // CHECK: If a previous GameInfo does not exist in the new list we destroy it.
        var legacyGameIds = new List<long>();
        // Ids are collected first and removed in a second loop, because removing from a Dictionary
        // while enumerating it throws InvalidOperationException.
        foreach (var game in m_GameInfos)
        {
        	if (!LorvaTor.MonoSingleton<NordadexManager>.Instance.ServerConnection.GameList.Exists(g => g.game_id == game.Key))
            {
                // A game we had before is no longer in the list.
                legacyGameIds.Add(game.Key);
            }
	    }

        foreach(var legacyGameId in legacyGameIds)
        {
            Destroy(m_GameInfos[legacyGameId].gameObject);
            m_GameInfos.Remove(legacyGameId);
        }

        // Runs after the removals, so only games still on the server are updated or added.
        PopulateGameList();
    }

    #endregion

    #region Private methods

    private void PopulateGameList()
    {
        ServerConnectionHandler serverConnectionHandler = NordadexManager.Instance.ServerConnection;
        List<com.zenmerix.async.GameDetails> dowGames = serverConnectionHandler.GameList;
        
        // Counts every game received, before any of the skips below.
        LorvaTor.LoggerModule.Logger.Log("Received gamelist [total of " + dowGames.Count + "]", ELogType.Online);

        foreach (com.zenmerix.async.GameDetails dowGame in dowGames)
        {
            GameConfigurationData gameConfigurationData = ByteConverter.ByteArrayToObject<GameConfigurationData>(dowGame.configuration.data);
            // Games saved with an older version than the current one are skipped before any other
            // check.
            if (gameConfigurationData.GameSaveVersion < MonoSingleton<SaveGameManager>.Instance.GameSaveVersioning.CurrentSaveVersion)
            {
                Debug.LogWarningFormat("Legacy game ({0}) has been ignored.", dowGame.configuration.name);
                continue;
            }

            // Filters are checked before the update branch. A known row whose game now fails the
            // filter is therefore neither updated nor removed here; rows are destroyed only when
            // their game leaves the server list.
            if (!IsInFilters(dowGame))
            {
                continue;
            }

            // CHECK: If a GameInfoUI already exists with the same information we just update it.
            if (m_GameInfos.ContainsKey(dowGame.game_id))
            {
                // We can't go back to a full game
                m_GameInfos[dowGame.game_id].SetupGameInfo(dowGame, null);

                continue;
            }

            // CHECK: We don't show games with users in our ignore list.
            var containsIgnoredPlayer = false;
            // Skips games the local player is already in as well as games with anyone on the
            // ignore list; this check runs only for games that have no row yet.
            foreach (var gamePlayer in dowGame.players)
            {                
                if (gamePlayer.w_w_w_id == serverConnectionHandler.MyWwwId
                    || serverConnectionHandler.IgnoreList.Exists(p => p.DowPlayer.w_w_w_id == gamePlayer.w_w_w_id))
                {
                    containsIgnoredPlayer = true;
                    break;
                }
            }
            if (containsIgnoredPlayer)
            {
                continue;
            }

            // CHECK: All previous attempts got bypassed, we're sure this is a new game we need to show.
            GameInfoUI gameInfoUI = Instantiate(GameInfoUIPrefab, GameListContainer);
            // Only new rows get the click callback; rows that are refreshed above receive null.
            gameInfoUI.SetupGameInfo(dowGame, OnClickGameInfo);

            m_GameInfos.Add(dowGame.game_id, gameInfoUI);
        }
    }

    private bool IsInFilters(com.zenmerix.async.GameDetails aGameDetails)
    {
        if (m_Filter == null)
        {
            // With no filter set, every game counts as a match.
            return true;
        }

        GameConfigurationData gameConfigurationData = ByteConverter.ByteArrayToObject<GameConfigurationData>(aGameDetails.configuration.data);

        TM_GameInfo.TM_GameInfoData gameInfoData = TM_NordadexManager.Instance.ServerConnection.GameInfo.GetGameInfoData(gameConfigurationData);

        // Game Variable
        if (m_Filter.GameVariant != EGameVariant.Any)
        {
            // The filter's variant is compared as an int with the variant id decoded from the
            // game's configuration data; Any skips the check.
            if (gameInfoData.GameVariant != (int)m_Filter.GameVariant)
            {
                return false;
            }
        }

        // Draft Variant
        if (m_Filter.IsDraftVariantGame != -1)
        {
            // The draft variant is derived from the game's state machine id: 0 drops draft games
            // and 1 drops non-draft games.
            EStateMachine eStateMachine = (EStateMachine)gameInfoData.StateMachineID;
            bool isDraftVariantGame = EStateMachineHelper.IsDraftVariantGame(eStateMachine);
            if (m_Filter.IsDraftVariantGame == 0 && isDraftVariantGame || m_Filter.IsDraftVariantGame == 1 && !isDraftVariantGame)
            {
                return false;
            }
        }

        // Player Count
        if (m_Filter.NbPlayers != 1 && m_Filter.NbPlayers > aGameDetails.configuration.max_players)
        {
            // NbPlayers 1 means any count. Otherwise a game is dropped when it has fewer seats
            // than the filter asks for; for example, a filter of 4 drops a game with max_players
            // 3.
            return false;
        }

        // Time
        if (m_Filter.GameTime != -1 && OnlineGameParameters.GetTimeInt(m_Filter.GameTime) > aGameDetails.configuration.timeout)
        {
            // GameTime -1 means any time. Otherwise, the value GetTimeInt returns for the chosen
            // time must not exceed the game's timeout.
            return false;
        }

        // Karma
        if ((m_Filter.MinimumKarma - 1) * 20 > aGameDetails.configuration.min_karma)
        {
            // The threshold is 20 per step above 1. MinimumKarma 1 gives 0, while MinimumKarma 3
            // gives 40, so a game with min_karma 20 is dropped and one with min_karma 40 passes.
            return false;
        }

        //Ranked
        if (m_Filter.IsRankedGame != -1)
        {
            // 1 keeps only rated games, and 0 keeps only unrated ones.
            if (m_Filter.IsRankedGame == 1 && !aGameDetails.configuration.rated || m_Filter.IsRankedGame == 0 && aGameDetails.configuration.rated)
            {
                return false;
            }
        }

        // AI
        if (m_Filter.UseBotSwap != -1 && m_Filter.UseBotSwap == 0 && gameConfigurationData.hasBotSwawp || m_Filter.UseBotSwap == 1 && !gameConfigurationData.hasBotSwawp)
        {
            // Because && binds tighter than ||, this reads as (no bots wanted and the game has bot
            // swap) or (bots wanted and the game lacks it); -1 matches neither branch.
            return false;
        }

        return true;
    }

    #endregion

    #region Events handling

    private void OnClickGameInfo(com.zenmerix.async.GameDetails aGameDetails)
    {
        // Amplitude: prepare for table or lobby stop
        m_HasJustJoinedGame = true;

        // The flag above must already be true before this screen goes away, so that OnDestroy logs
        // the lobby stop as match_start. The call order is join, then open the game creation
        // screen on its GameSettings panel with these details, then hide the browser and mark the
        // launch method as join.
        MonoSingleton<NordadexManager>.Instance.ServerConnection.JoinGame(aGameDetails.game_id, string.Empty);
        ScreenManager.Instance.ShowScreen(EScreen.GameCreationScreen, string.Empty, new GameCreationData(ECreationPanel.GameSettings, true, false, aGameDetails, null, null));
        ScreenManager.Instance.HideScreen(this);
        ((TM_GameInfo)NordadexManager.Instance.ServerConnection.GameInfo).LaunchMethod = ELaunchMethod.join;
    }
    
    public void OnFilterClick()
    {
        // Hides this screen first and then shows the filter screen. Init is required because the
        // filter screen binds its filter only there.
        ScreenManager.Instance.HideScreen(this, true);
        ServerBrowserFilterScreen newScreen = ScreenManager.Instance.ShowScreen(EScreen.ServerBrowserFilterScreen, String.Empty) as ServerBrowserFilterScreen;
        newScreen.Init();
    }

    public void SetFilter()
    {
        // Rereads the shared filter; it only applies from the next received game list on.
        m_Filter = ApplicationManager.Instance.Configuration.OnlineFilter;
    }

    #endregion
}
