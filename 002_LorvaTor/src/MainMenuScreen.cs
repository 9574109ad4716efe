/*
 * Drives the main menu. On start it plays menu music, enables Resume when any local or started
 * online game exists, syncs achievements when logged in, and shows at most one startup popup,
 * either a tutorial offer or a rating request. Buttons route to other screens through
 * ScreenManager, and the online and profile entries first pass a version check that can block them
 * with an update popup. Server listeners are attached in Awake and detached in OnDestroy, and a
 * game-start event loads the game scene. The More Games button runs one connectivity coroutine at
 * a time, and its callbacks clear the guard field.
 */
using RentaBex.CrossPromo.Plugin.View;
using TorsaNix.RestApi;
using TorsaNix.Utils;
using LorvaTor.AchievementModule;
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Audio = LorvaTor.Audio;
using Localization = LorvaTor.Localization;

public class MainMenuScreen : BaseScreen
{
    #region Member
    /// <summary>
    /// Static, so it outlives this screen being destroyed and rebuilt; it stays true for the rest
    /// of the run after the first Start, which keeps the boot-only logic in CheckForPopups to once
    /// per launch.
    /// </summary>
    public static bool HasBeenShown = false;
    /// <summary>
    /// Non-null while the More Games connectivity check runs; repeat taps are ignored until a
    /// callback resets it to null.
    /// </summary>
    private Coroutine openingMoreGamesPopup;

    /// <summary>
    /// Resume Button
    /// </summary>
    [Header("Resume")]
    [SerializeField] private Button ResumeButton;

    [SerializeField] private TMPro.TextMeshProUGUI ResumeButtonText;
    #endregion

    #region Overriden Methods
    protected override void Awake()
    {
        base.Awake();
        // Listeners are attached in Awake, before Start, so a game start or connection success
        // raised in between still reaches this screen.
        AttachListeners();
    }

    private void Start()
    {
        // Checking first avoids restarting the menu track when returning to the menu while it is
        // already playing.
        if (!Audio.AudioInterface.IsPlaying("Music_Menu"))
            Audio.AudioInterface.PlayMusic("Music_Menu", 1.0f);

        // "soft connect" on online features
        if (NordadexManager.Instance.IsLoggedIn())
        {
            // Resume counts local saves plus the server's started games, e.g. 0 local and 2 online
            // gives 2 > 0, so the button is enabled.
            EnableResumeButton(SaveGameManager.Instance.GetLocalGames().Count + NordadexManager.Instance.ServerConnection.GetStartedGamesCount() > 0);

            // The achievement reply is handed to OnAchievementDataReceived, which syncs it into
            // AchievementManager.
            NordadexManager.Instance.RestApi.GetPlayerAchievementInfo("TerraformingMars", OnAchievementDataReceived);
            ApplicationManager.Instance.SaveGameConfiguration();
        }
        else
        {
            // Logged out, only local saves can enable Resume.
            EnableResumeButton(SaveGameManager.Instance.GetLocalGames().Count > 0);
        }
        CheckForPopups();
        // Set after CheckForPopups so that the first call still sees false and takes the boot
        // branch.
        MainMenuScreen.HasBeenShown = true;
    }

    protected override void OnDestroy()
    {
        DetachListeners();
        base.OnDestroy();
    }

    #endregion
    #region Popups
    private void CheckForPopups()
    {
        // FTUE
        ApplicationSettings appSettings = ApplicationManager.Instance.Configuration.Settings;
        // Boot counting and boot-time popups happen only on the first menu Start of a launch;
        // later returns skip straight to the games-played rating check.
        if (!HasBeenShown)
        {
            ++appSettings.BootCount;
            ApplicationManager.Instance.SaveGameConfiguration();
            // Popups are tried in priority order, and the first one shown stops the rest, so at
            // most one appears per call.
            if (CheckForTutorialPopup(appSettings))
                return;
            if (CheckBootRatePopup(appSettings))
                return;
        }
        if (CheckGamePlayedRatePopup(appSettings))
            return;
    }
    private bool CheckForTutorialPopup(ApplicationSettings settings)
    {
        // The tutorial offer needs the very first boot, an unfinished tutorial and zero games
        // played.
        if (settings.BootCount == 1 &&
            !settings.TutorialDone &&
            settings.TotalGamesPlayed == 0)
        {
            // This records games played (0 here) without saving in this method; the next
            // SaveGameConfiguration call persists it.
            settings.LastRateCheck = settings.TotalGamesPlayed;
            FirstTimeUserExperience.AskForTutorial();
            return true;
        }
        return false;
    }
    private bool CheckBootRatePopup(ApplicationSettings settings)
    {
        // LastRateCheck of 0 means no check has recorded a game count yet. Example: BootCount 5,
        // LastRateCheck 0 shows the popup and stores TotalGamesPlayed, say 3, so later boots skip.
        // If TotalGamesPlayed is still 0, LastRateCheck stays 0 and the popup can show again on
        // the next boot.
        if (!settings.HasRated &&
            settings.LastRateCheck == 0 &&
            settings.BootCount >= 5)
        {
            settings.LastRateCheck = settings.TotalGamesPlayed;
            ApplicationManager.Instance.SaveGameConfiguration();
            RatingPopup.Show();
            return true;
        }
        return false;
    }
    private bool CheckGamePlayedRatePopup(ApplicationSettings settings)
    {
        // Asks again every 20 games since the last check: with LastRateCheck 3 it fires when
        // TotalGamesPlayed reaches 23 and stores 23, so the next ask comes at 43. This runs on
        // every menu Start, not only the first.
        if (!settings.HasRated &&
            settings.TotalGamesPlayed >= settings.LastRateCheck + 20)
        {
            settings.LastRateCheck = settings.TotalGamesPlayed;
            ApplicationManager.Instance.SaveGameConfiguration();
            RatingPopup.Show();
            return true;
        }
        return false;
    }
    #endregion
    #region Listener Methods

    private void AttachListeners()
    {
        NordadexManager.Instance.ServerConnection.GameStartEvent += GameStartedHandler;
        NordadexManager.Instance.OnConnectionSuccess += OnConnectionSuccess;
    }

    private void DetachListeners()
    {
        if (NordadexManager.IsInstantiated)
        {
            NordadexManager.Instance.ServerConnection.GameStartEvent -= GameStartedHandler;
            NordadexManager.Instance.OnConnectionSuccess -= OnConnectionSuccess;
        }
    }

    private void GameStartedHandler(GameConfigurationData aGameConfig)
    {
        // The callback given to LoadGamescene hides every screen, the menu included.
        GameManager.Instance.LoadGamescene(() =>
        {
            ScreenManager.Instance.HideAllScreens();
        });
    }

    private void OnConnectionSuccess()
    {
        // A connection that succeeds after the menu is up repeats the achievement sync done in
        // Start for players already logged in.
        NordadexManager.Instance.RestApi.GetPlayerAchievementInfo("TerraformingMars", OnAchievementDataReceived);
        ApplicationManager.Instance.SaveGameConfiguration();
    }

    private void OnAchievementDataReceived(List<Award> aAchievementPlayerData)
    {
        AchievementManager.Instance.SyncNordadexAchievements(aAchievementPlayerData);
    }
    #endregion

    #region Button Enabling
    private void EnableResumeButton(bool aEnabled)
    {
        ResumeButton.interactable = aEnabled;
        // Grey text marks the disabled state alongside the non-interactable button.
        ResumeButtonText.color = aEnabled ? Color.white : Color.gray;
    }
    #endregion

    private void QuitApplication()
    {
        // Stops coroutines such as the More Games check before quitting.
        StopAllCoroutines();
        Application.Quit();
    }

    public static void ChangeScreenIfCurrentVersion(EScreen aScreenToShow, BaseScreen aScreenToHide, EScreenTransition aTransition = EScreenTransition.DefaultTransition, bool aAddToHistory = true, Action aOnTransitionDone = null, object aInitInfo = null)
    {
        // Only a successful check that reports an outdated version blocks with the update popup;
        // if the check itself fails (aSuccess false), the screen change goes ahead anyway.
        ApplicationManager.Instance.OnlineVersionChecker.HasLatestVersion((aSuccess, aHasLastVersion) =>
        {
            if (aSuccess && !aHasLastVersion)
            {
                GenericPopup.Show(EGenericPopupPreset.YesOnly, Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/UpdateRequired"),
                    Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/UpdateRequiredMsg"), new GenericPopupInfo());
            }
            else
            {
                ScreenManager.Instance.ChangeScreen(aScreenToShow, aScreenToHide, aTransition, aAddToHistory, aOnTransitionDone, aInitInfo);
            }
        });
    }

    private void ShowMoreGamesPopup()
    {
        CrossPromoView promoView = ScreenManager.Instance.ShowScreen(EScreen.CrossPromo) as CrossPromoView;
        promoView.ShowMoreGamesPopup();
        // Clearing the guard lets a later tap start a new check.
        openingMoreGamesPopup = null;
    }

    private void ShowMoreGamesFailedPopup()
    {
        GenericPopup.Show(EGenericPopupPreset.YesOnly, Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/NoConnection"),
                    Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/ConnectionRequired"), new GenericPopupInfo());
        openingMoreGamesPopup = null;
    }

    public void OnResumeButtonTrigger()
    {
        // Here the screen to hide is passed as an enum, while the online and profile entries pass
        // this instance.
        ScreenManager.Instance.ChangeScreen(EScreen.ResumeGamesScreen, EScreen.MainMenuScreen);
    }

    public void OnTutorialButtonTriggered()
    {
        ScreenManager.Instance.ChangeScreen(EScreen.TutorialSelectionScreen, EScreen.MainMenuScreen);
        Audio.AudioInterface.PlaySound("SFX_MENU_CONFIRM");
    }

    public void OnLocalButtonTrigger()
    {
        GameCreationData creationData = new GameCreationData(ECreationPanel.GameSettings, false, true);
        ScreenManager.Instance.ChangeScreen(EScreen.GameCreationScreen, EScreen.MainMenuScreen, EScreenTransition.DefaultTransition, true, null, creationData);
    }

    public void OnSoloButtonTrigger()
    {
        // Solo setup resets the shared game info and creates one human player with id 1, so the
        // seat order is just [1].
        NordadexManager.Instance.ServerConnection.GameInfo.Reset();
        TM_NordadexManager.Instance.ServerConnection.GameInfo.CreatePlayer(null, 1, EAgentType.Human, EPlayerPresence.Absent, "Human");
        List<int> seatPlayerOrder = new List<int> { 1 };

        OnlineGameParameters parameters = ApplicationManager.Instance.Configuration.OnlineGameParameters;
        // -1 marks an unset parameter and is replaced with a default: time index 0, bot swap on,
        // ranked on. GameTime must be a valid index here because it selects the AllowedTimes entry
        // whose Item2 is sent.
        if (parameters.GameTime == -1)
            parameters.GameTime = 0;
        if (parameters.UseBotSwap == -1)
            parameters.UseBotSwap = 1;
        if (parameters.IsRankedGame == -1)
            parameters.IsRankedGame = 1;
        // The solo state machine is set on the game info before the create request is sent.
        TM_NordadexManager.Instance.ServerConnection.GameInfo.CurrentStateMachineID = EStateMachine.Solo;
        NordadexManager.Instance.ServerConnection.CreateGame(
        parameters.GameName,
        seatPlayerOrder,
        Convert.ToBoolean(parameters.UseBotSwap),
        parameters.MinimumKarma,
        parameters.MinimumRank,
        Convert.ToBoolean(parameters.IsRankedGame),
        OnlineGameParameters.AllowedTimes[parameters.GameTime].Item2
        );

        // The menu is only hidden here; no other screen is shown by this method.
        ScreenManager.Instance.HideScreen(this);
    }

    public void OnOnlineButtonTriggerWhenLoggedOut()
    {
        // The string init info tells the login screen where it was entered from: "enter_online"
        // here, "organic" from the profile button.
        ChangeScreenIfCurrentVersion(EScreen.LoginScreen, this, EScreenTransition.DefaultTransition, true, null, "enter_online");
    }

    public void OnOnlineButtonTriggerWhenLoggedIn()
    {
        ChangeScreenIfCurrentVersion(EScreen.OnlineScreen, this);
    }

    public void OnProfileButtonTriggerWhenLoggedOut()
    {
        ChangeScreenIfCurrentVersion(EScreen.LoginScreen, this, EScreenTransition.DefaultTransition, true, null, "organic");
    }

    public void OnProfileButtonTriggerWhenLoggedIn()
    {
        ChangeScreenIfCurrentVersion(EScreen.PlayerProfileScreen, this);
    }

    public void OnOptionButtonTrigger()
    {
        ScreenManager.Instance.ChangeScreen(EScreen.OptionScreen, EScreen.MainMenuScreen);
    }

    public void OnMoreGamesButtonTriggered()
    {
        // The coroutine pings the network parameters' ping URL and calls the success or failure
        // popup method; a stored reference means taps during a running check do nothing.
        if (openingMoreGamesPopup == null)
            openingMoreGamesPopup = StartCoroutine(WebChecker.WebRequest(ShowMoreGamesPopup, ShowMoreGamesFailedPopup, TorsaNix.Foundation.CoreApplication.Instance.NetworkParameters.PingUrl));
    }

    public void OnQuitButtonTrigger()
    {
        // The Quit button reuses the back-button path, so both show the same quit confirmation.
        OnBackButtonClick();
    }

    public override bool OnBackButtonClick()
    {
        GenericPopupInfo info = new GenericPopupInfo
        {
            YesButtonCallback = QuitApplication
        };
        // Only the Yes button is given a callback, so the app quits only when the player confirms.
        GenericPopup.Show(EGenericPopupPreset.YesNo, Localization.LocalizationInterface.GetLocalizedText("Popup/QuitAppConfirm"), info);
        return true;
    }
}
