/*
 * Runs the online lobby. Showing it logs a lobby-enter analytics event, and backing out logs lobby
 * and table stop events tagged "quit". Each button hides the lobby and opens game creation (public
 * or private), the server browser, chat or the leaderboard. Quick play joins the first listed game
 * whose save version matches this build and otherwise falls back to creating a public game.
 */
using System.Linq;
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;

public class OnlineGameScreen : BaseScreen
{
    public override bool OnBackButtonClick()
    {
        TM_AmplitudeManager.Instance.LogLobbyStopEvent("quit");
        TM_AmplitudeManager.Instance.LogTableStopEvent("quit", string.Empty);
        return base.OnBackButtonClick();
    }

    public override void InitInfo(object aInitInfo = null)
    {
        base.InitInfo(aInitInfo);
        TM_AmplitudeManager.Instance.OnLobbyEnter();
    }

    public void OnCreatePublicGameClick()
    {
        ScreenManager.Instance.HideScreen(this, true);
        GameCreationData creationData = new GameCreationData(ECreationPanel.GameSettings, true, false);
        ScreenManager.Instance.ShowScreen(EScreen.GameCreationScreen, string.Empty, creationData);
    }

    public void OnCreatePrivateGameClick()
    {
        ScreenManager.Instance.HideScreen(this, true);

        GameCreationData creationData = new GameCreationData(ECreationPanel.GameSettings, true, true);
        ScreenManager.Instance.ShowScreen(EScreen.GameCreationScreen, string.Empty, creationData);
    }

    public void OnQuickPlayClick(string aLanguage)
    {
        ServerConnectionHandler server = NordadexManager.Instance.ServerConnection;
        // Each listed game's configuration bytes are deserialized to compare save versions, and
        // the first match wins, e.g. versions 3, 4, 4 with current 4 picks the second game.
        var onlineGameToJoin = server.GameList.FirstOrDefault(onlineGame =>
        {
            GameConfigurationData gameConfigData = ByteConverter.ByteArrayToObject<GameConfigurationData>(onlineGame.configuration.data);
            return gameConfigData.GameSaveVersion == SaveGameManager.Instance.GameSaveVersioning.CurrentSaveVersion;
        });
        // Whichever branch runs, the launch method is afterwards set to matchmaking.
        if (onlineGameToJoin != null)
        {
            server.JoinGame(onlineGameToJoin.game_id, "");

            // The joined game is passed into the creation data, so the creation screen opens for
            // it rather than for a new game.
            GameCreationData creationData = new GameCreationData(ECreationPanel.GameSettings, true, false, onlineGameToJoin);
            ScreenManager.Instance.ShowScreen(EScreen.GameCreationScreen, string.Empty, creationData);

            ScreenManager.Instance.HideScreen(this, true);
        }
        else
        {
            // With no compatible game listed, quick play behaves like the public-game button.
            OnCreatePublicGameClick();
        }
        (server.GameInfo as TM_GameInfo).LaunchMethod = ELaunchMethod.matchmaking;
    }

    public void OnJoinGameClick()
    {
        ScreenManager.Instance.HideScreen(this, true);
        ScreenManager.Instance.ShowScreen(EScreen.ServerBrowserScreen);
    }

    public void OnChatClick()
    {
        ScreenManager.Instance.HideScreen(this, true);
        ChatScreen chatScreen = ScreenManager.Instance.ShowScreen(EScreen.ChatScreen) as ChatScreen;
        // Initialize is called right after the chat screen is shown.
        chatScreen.Initialize();
    }

    public void OnLeaderboardClick()
    {
        ScreenManager.Instance.HideScreen(this, true);
        ShowScreen(EScreen.LeaderboardScreen);
    }

    /// <summary>
    /// Hides this lobby and shows the given screen without init info.
    /// </summary>
    private void ShowScreen(EScreen aScreen)
    {
        ScreenManager.Instance.HideScreen(this, true);
        ScreenManager.Instance.ShowScreen(aScreen);
    }
}
