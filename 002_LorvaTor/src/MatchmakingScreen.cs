/*
 * Holds the player on a waiting screen during online matchmaking. Start subscribes to game start,
 * then Initialize leaves any current game, shows the player name and waiting text, and starts the
 * worker. Matchmaking ends when the app is paused or back is pressed, which stops the worker,
 * leaves any pending game and hides the screen. It also ends on a game-start event that the
 * connection confirms, which copies the game config into the game info and hides the screen.
 * CreateGameWithParameters builds a two-player online game with shuffled seats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;
using com.zenmerix;
using UnityEngine.SceneManagement;
using TMPro;
using LorvaTor.Localization;
using LorvaTor.LoggerModule;
using com.zenmerix.async;
using Logger = LorvaTor.LoggerModule.Logger;

public class MatchmakingScreen : BaseScreen
{
    [SerializeField]
    public TextMeshProUGUI PlayingAsText;

    [SerializeField]
    public TextMeshProUGUI LoadingText;

    [SerializeField]
    CanvasGroup CanvasGroup;

    [SerializeField]
    MatchmakingWorker Worker;

    [SerializeField]
    private Camera Camera;
    [SerializeField]
    private Button AndroidBackButton;
    [SerializeField]
    private float TimeWaitPerReset = 3.0f;
    private void Start()
    {
        // Removed again in OnDestroy.
        NordadexManager.Instance.ServerConnection.GameStartEvent += OnGameStarted;

        Initialize();
    }

    private void Update()
    {

    }

    void OnDestroy()
    {
        if (Worker != null)
        {
            Worker.Stop();
        }

        if (NordadexManager.Instance != null && NordadexManager.Instance.ServerConnection != null)
        {
            NordadexManager.Instance.ServerConnection.GameStartEvent -= OnGameStarted;
        }

        base.OnDestroy();
    }

    void OnApplicationPause(bool aMinimizeApp)
    {
        // Unity passes true when the app goes to the background. Matchmaking is then abandoned and
        // the background screen shown, rather than resuming on return.
        if (aMinimizeApp)
        {
            EndMatchmaking();
            ScreenManager.Instance.ShowScreen(EScreen.BackgroundScreen);
            ScreenManager.Instance.HideScreen(this);
        }
    }

    public void Initialize()
    {
        if (NordadexManager.Instance.ServerConnection.IsInGame()) //Always wants to quit previous game
        {
            NordadexManager.Instance.ServerConnection.LeaveGame(true);
        }

        // Display Name:
        PlayingAsText.text = $"[Playing as {NordadexManager.Instance.RestApi.User.LoginName}]";
        LoadingText.text = $"[Looking For An Opponent]";
        // The worker starts only after any previous game was left and the texts were set.
        Worker.Initialize(TimeWaitPerReset);
    }

    /// <summary>
    /// Create an online two-player game with shuffled seats
    /// </summary>
    /// <param name="aGameParams">Parameters used to create the game</param>
    private void CreateGameWithParameters(OnlineGameParameters aGameParams)
    {
        TM_GameInfo gameInfo = TM_NordadexManager.Instance.ServerConnection.GameInfo;
        Logger.Log("Creating game info", ELogType.Online);

        gameInfo.Reset();
        gameInfo.IsOnline = true;
        gameInfo.CreatePlayer(null, 1, EAgentType.Human, EPlayerPresence.Absent);
        gameInfo.CreatePlayer(null, 2, EAgentType.Human, EPlayerPresence.Absent);

        //Create random ID List
        List<int> seatPlayerOrder = new List<int>();
        // Seats run from 1 to the player count, two here. Shuffle is given the current millisecond
        // (0–999), giving [1,2] or [2,1].
        for (int i = 1; i <= gameInfo.GetPlayerCount(); ++i)
        {
            seatPlayerOrder.Add(i);
        }
        seatPlayerOrder.Shuffle(System.DateTime.Now.Millisecond); //Shuffle Random Seats

        Logger.Log("Send server game create", ELogType.Online);
        string gameName = LocalizationInterface.GetLocalizedText("Menus/Users_Game");
        // The % in the localized game-name template is replaced with the connected player's name.
        gameName = gameName.Replace("%", NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.name);
        // IsDraftVariantGame of 0 selects the standard machine, and any other value selects draft.
        gameInfo.CurrentStateMachineID = aGameParams.IsDraftVariantGame == 0 ? EStateMachine.OnlineStandard : EStateMachine.OnlineStandardDraft;
        // The karma minimum is sent only when UseKarma is set and the rank minimum only for ranked
        // games; otherwise both are 0. Bot swap is always false here.
        NordadexManager.Instance.ServerConnection.CreateGame(gameName, seatPlayerOrder, false, aGameParams.UseKarma ? aGameParams.MinimumKarma : 0, Convert.ToBoolean(aGameParams.IsRankedGame) ? aGameParams.MinimumRank : 0, Convert.ToBoolean(aGameParams.IsRankedGame), aGameParams.GameTime, string.Empty, null, false, true);
        Logger.Log("Managed to create game", ELogType.Online);
    }

    public void EndMatchmaking()
    {
        if (Worker != null)
        {
            Worker.Stop();
        }
        // A game is left only if current game details exist, so backing out before one was joined
        // only stops the worker.
        if (NordadexManager.Instance.ServerConnection.Persistence.CurrentGameDetails != null)
        {
            NordadexManager.Instance.ServerConnection.LeaveGame(true);
        }
    }

    public void OnGameStarted(GameConfigurationData aGameConfigData)
    {
        // Events are ignored until the connection reports the game as started.
        if (!TM_NordadexManager.Instance.ServerConnection.IsInGameStarted)
            return;

        // Back is disabled once a game starts, so the screen can no longer be abandoned through
        // it.
        AndroidBackButton.interactable = false;

        TM_NordadexManager.Instance.ServerConnection.GameInfo.SetGameInfoByData(aGameConfigData);
        // The config's first player becomes the current local player id.
        NordadexManager.Instance.ServerConnection.GameInfo.CurrentPlayerLocalId = aGameConfigData.FirstPlayer;

        LoadingText.text = LocalizationInterface.GetLocalizedText("Menus/LoadingGame");

        if (Worker != null)
        {
            Worker.Stop();
        }
        ScreenManager.Instance.HideScreen(this);

    }

    public override bool OnBackButtonClick()
    {
        EndMatchmaking();
        ScreenManager.Instance.HideScreen(this);
        return true;
    }


}
