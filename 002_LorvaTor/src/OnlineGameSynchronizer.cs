/*
 * Keeps an online game in step with the server. It resynchronizes the game state from the
 * started-games list once after each reload, and it quits when the connection drops or when the
 * local player is marked as having left. For online games, listeners are attached in Start and
 * detached in OnDisable. For offline games the component destroys itself. The
 * doNeedSynchronization flag gates syncing: the first matching started-game report clears it, and
 * GameFlow.GameReloadingDone sets it again.
 */
using LorvaTor;
using System;
using System.IO;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using ProtoBuf.Meta;
using UnityEngine;
using com.zenmerix.async;

public class OnlineGameSynchronizer : MonoBehaviour
{
    [SerializeField]
    private TM_Game game;

    private TM_ServerConnectionHandler serverConnectionHandler;

    /// <summary>
    /// Starts true so that the first matching started-game list after loading triggers a sync.
    /// </summary>
    [SerializeField]
    private bool doNeedSynchronization = true;

    private void Start()
    {
        serverConnectionHandler = TM_NordadexManager.Instance.ServerConnection;

        if (!serverConnectionHandler.GameInfo.IsOnline)
        {
            // Offline games need no synchronization, so the component removes itself before
            // attaching any listener.
            Destroy(this);
            return;
        }

        AttachListeners();
    }

    private void OnDisable()
    {
        DetachListeners();
    }

    private void AttachListeners()
    {
        serverConnectionHandler.StartedGameListReceivedEvent += OnStartedGameListReceived;
        serverConnectionHandler.PlayerReplacedEvent += OnPlayerReplaced;
        serverConnectionHandler.ServerConnection.DisconnectedFromServerEvent += OnDisconnectedFromServer;
        GameFlow.GameReloadingDone += OnGameReloadingDone;
    }

    private void DetachListeners()
    {
        if (serverConnectionHandler != null)
        {
            serverConnectionHandler.StartedGameListReceivedEvent -= OnStartedGameListReceived;
            serverConnectionHandler.PlayerReplacedEvent -= OnPlayerReplaced;
            serverConnectionHandler.ServerConnection.DisconnectedFromServerEvent -= OnDisconnectedFromServer;
        }

        // GameReloadingDone is a static event, so it is detached even when the server handler is
        // null, leaving no subscription behind.
        GameFlow.GameReloadingDone -= OnGameReloadingDone;
    }

    private void OnStartedGameListReceived()
    {
        if (!doNeedSynchronization) { return; }

        var gameInfo = serverConnectionHandler.GameInfo;
        // Looks up this game's report by ID. When none matches, the flag stays set and a later
        // list can still sync.
        var lStartedGameReport = serverConnectionHandler.StartedGamesList.Find(startedGame => startedGame.game_id == gameInfo.GameID);

        if (lStartedGameReport == null) { return; }

        // Cleared once a matching report exists, so later lists are ignored until
        // GameReloadingDone sets it again.
        doNeedSynchronization = false;

        // A report with data carries a serialized game state. Without data, only the player order
        // from the configuration is applied.
        if (lStartedGameReport.data != null)
        {
            //Synchronize GameState
            var lMemoryStream = new MemoryStream(lStartedGameReport.data);
            var lGameStateBase = new RentaBex.PlayReal.Plugin.Domain.GameState.GameStateBase();
            // The server connection's protobuf model fills a GameStateBase from the report bytes,
            // and it replaces the local state base. Then turn_id becomes the current player.
            lGameStateBase = (RentaBex.PlayReal.Plugin.Domain.GameState.GameStateBase) serverConnectionHandler.ServerConnection.GameDataModel.Deserialize(lMemoryStream, lGameStateBase, typeof(RentaBex.PlayReal.Plugin.Domain.GameState.GameStateBase));
            gameInfo.GameState.Base = lGameStateBase;
            gameInfo.CurrentPlayerLocalId = lStartedGameReport.turn_id;
        }
        else
        {
            //Update next players
            var lGameConfiguration = ByteConverter.ByteArrayToObject<GameConfigurationData>(lStartedGameReport.configuration.data);
            gameInfo.SetNextPlayers(lGameConfiguration.PlayerOrder);
        }

        gameInfo.RefreshReplacedPlayers(lStartedGameReport);
        // The persistence's connected player is taken from the player matching MyWwwId.
        serverConnectionHandler.Persistence.ConnectedPlayer = gameInfo.GetPlayerWithWwwId(serverConnectionHandler.MyWwwId).DowPlayer;
        game.HUD.GameOptions.ChatMenu.Refresh();
    }

    private void OnDisconnectedFromServer()
    {
        // Both the lobby and the table stop events are logged with the "network_error" reason
        // before the game quits.
        LorvaTor.MonoSingleton<TM_AmplitudeManager>.Instance.LogLobbyStopEvent("network_error");
        LorvaTor.MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent("network_error", String.Empty);
        game.QuitGame();

        GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText("ErrorMsg/loginOut_Menu"));
    }

    public void OnGameReloadingDone()
    {
        // After a reload the local player is kept from playing, and syncing is armed again for the
        // next started-game list.
        serverConnectionHandler.GameInfo.ForbidLocalPlayerToPlay();
        doNeedSynchronization = true;
    }

    private void OnPlayerReplaced(PlayerReplacedRequest replacedRequest)
    {
        // Only a Left status for the local player in this same game ends the session.
        if (serverConnectionHandler.GameInfo.GameID == replacedRequest.game_id
            && replacedRequest.player_id == serverConnectionHandler.GameInfo.GetMyPlayerLocalId()
            && replacedRequest.status == PlayerTimeoutRequest.PlayerStatus.Left)
        {
            game.QuitGame();
            GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText("ErrorMessage/YOU_RAN_OUT_OF_TIME"));
        }
    }
}
