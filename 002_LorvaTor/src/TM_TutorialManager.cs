/*
 * Sets up, runs and tears down a tutorial match on top of the base tutorial manager. StartTutorial
 * shows the tutorial screen and subscribes to game events. LaunchTutorialGame builds game info
 * from the current tutorial's setup, optionally overridden by a saved state, and asks the server
 * connection to create a two-player game; OnServerGameStarted then loads the game scene. When the
 * step-change event reports that the last step has ended, OnTutorialStepChanged pauses play and
 * offers either the next tutorial or the way back to a menu. ExitTutoGame undoes the subscriptions
 * and marks the tutorial complete.
 */
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using Newtonsoft.Json;
using UnityEngine;

public class TM_TutorialManager : TutorialManager
{
    [HideInInspector]
    public DeckMap DeckMap;

    [HideInInspector]
    public TM_CardDataSet CardDataSet;

    [HideInInspector]
    public TutorialScreen TutorialScreen;

    //#################################################################
    // 
    public static TM_TutorialManager Instance
    {
        // The explicit cast throws InvalidCastException if the shared TutorialManager singleton is
        // some other subclass, so only one manager of this type should exist in the scene.
        get { return (TM_TutorialManager) MonoSingleton<TutorialManager>.Instance; }
    }

    public TM_Tutorial CurrentTMTutorial{
        get
        {
            // Uses 'as', so this is null when no tutorial is selected or the current one is not a
            // TM_Tutorial.
            return CurrentTutorial as TM_Tutorial;
        }
    }

    /// <summary>
    /// Needs a current TM_Tutorial. Its setup, save asset, ID and GameTime drive the game that gets
    /// created.
    /// </summary>
    public void LaunchTutorialGame()
    {
        // información sobre servidores
        ServerConnectionHandler serverConnection = MonoSingleton<NordadexManager>.Instance.ServerConnection;
        // Subscribe before CreateGame so the start event cannot be missed. OnServerGameStarted
        // removes this handler, so it fires once per launch.
        serverConnection.GameStartEvent += this.OnServerGameStarted;
        serverConnection.GameInfo.Reset();
        
        if(CurrentTMTutorial.Save != null)
        {
            // When a save asset is attached, its game state and seed replace those in the tutorial
            // setup. This must happen before TM_GameInfo is built below, because that object reads
            // from the setup.
            LocalGameSave save = MonoSingleton<LorvaTor.SaveModule.SaveManager>.Instance.LoadFromJson<LocalGameSave>(CurrentTMTutorial.Save.text);
            CurrentTMTutorial.TutorialGameSetup.GameState = save.GameState;
            CurrentTMTutorial.TutorialGameSetup.GameSeed = save.GameSeed;
        }

        serverConnection.GameInfo = new TM_GameInfo(CurrentTMTutorial.TutorialGameSetup);
        List<int> playerIds = new List<int> { 1, 2 };
        // Player ids are fixed at 1 and 2. The match is unranked, with no karma or rank floor, no
        // robot hot swap, and a timeout taken from the tutorial's GameTime.
        serverConnection.CreateGame(CurrentTMTutorial.ID, playerIds, aRobotHotSwap: false, aMinKarma: 0, aMinRank: 0, aRanked: false, aTimeout: CurrentTMTutorial.GameTime);
    }

    //#################################################################
    public override void StartTutorial()
    {
        // Clears the user's card sorting for hand and played cards, so cards appear in their
        // unsorted order for the duration of the tutorial.
        MonoSingleton<ApplicationManager>.Instance.Configuration.UserData.CardSortingMethod = ESortingMethod.None;
        MonoSingleton<ApplicationManager>.Instance.Configuration.UserData.PlayedCardSortingMethod = ESortingMethod.None;
        MonoSingleton<ApplicationManager>.Instance.Configuration.UserData.CardSortingModifier = 0;
        MonoSingleton<ApplicationManager>.Instance.Configuration.UserData.PlayedCardSortingModifier = 0;

        // Listen to multiple events
        TutorialScreen = MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.TutorialScreen) as TutorialScreen;
        // Step behaviours read TutorialScreen when they enter a step, so it is assigned before
        // base.StartTutorial runs.
        TutorialScreen.HideBlocker();


        MonoSingleton<GameManager>.Instance.Game.GameInfo.IsCustomGame = true;
        MonoSingleton<GameManager>.Instance.Game.OnGameLeft += OnGameLeft;
        // OnCreateGameData injects the tutorial's forced cards once game data is built.
        // ExitTutoGame and OnGameLeft remove these handlers.
        MonoSingleton<GameManager>.Instance.Game.OnCreateGameData += OnCreateGameData;

        base.StartTutorial();
    }

    public void StopTutorial()
    {
        TutorialBehaviour.MoveToStep(-1);
    }

    //#################################################################
    // 
    private List<int> GetForcedCards()
    {
        // Collects the tutorial's setup InitialCards, then every step's AvailableCardIds where
        // SpecificCardSelection is set, then ids from each ForceCardAvailableDependency. Later
        // sources go through AddRangeUnique; InitialCards are added as they are.
        List<int> forcedIds = new List<int>();
        forcedIds.AddRange(CurrentTMTutorial.Setup.InitialCards);

        var steps = CurrentTMTutorial.StepList;

        foreach (var step in steps)
        {
            if (step.SpecificCardSelection)
            {
                forcedIds.AddRangeUnique(step.AvailableCardIds);
            }
            
            var dependencies = step.Dependencies;
            foreach (var dependency in dependencies)
            {
                if (dependency is ForceCardAvailableDependency)
                {
                    var forcedDependency = dependency as ForceCardAvailableDependency;
                    forcedIds.AddRangeUnique(forcedDependency.GetAvailableCardIds());
                }
            }

        }

        // Feeds CardsToAvoidInDeck in OnCreateGameData.
        return forcedIds;
    }

    //#################################################################
    private void ExitTutoGame()
    {
        //Clean up the tutorial-gameplay game
        MonoSingleton<GameManager>.Instance.Game.OnGameLeft -= OnGameLeft;
        MonoSingleton<GameManager>.Instance.Game.OnCreateGameData -= OnCreateGameData;
        // The tutorial is flagged complete and the configuration is saved on every exit path,
        // including the early exit when the last step was not completed.
        MonoSingleton<ApplicationManager>.Instance.Configuration.UserData.IsTutorialComplete = true;
        MonoSingleton<ApplicationManager>.Instance.SaveGameConfiguration(true);

        MonoSingleton<ScreenManager>.Instance.HideScreenIfShowed(EScreen.TutorialScreen);

        // From here until StartTutorial runs again, anything that reads TutorialScreen (step
        // behaviours, TutorialArrow.Activate) gets null.
        TutorialScreen = null;
    }

    /// <summary>
    /// Only acts when all of these hold: a tutorial is running, the sender is the behaviour of the
    /// current tutorial, and the args report no next step, meaning the final step has just ended.
    /// </summary>
    public void OnTutorialStepChanged(Object aSender, Object aArgs)
    {

        //return if no tutorial is playing
        if (CurrentTutorialIndex < 0)
        {
            return;
        }

        TutorialBehaviour behaviour = aSender as TutorialBehaviour;
        if (behaviour == null || behaviour.Data != CurrentTutorial)
        {
            return;
        }

        TutorialStepChangeEventArgs args = aArgs as TutorialStepChangeEventArgs;
        if (args == null || args.NextStep != null)
        {
            return;
        }

        // wrap up
        if (!args.IsPreviousStepComplete)
        {
            // When the final step ended without being completed, only the cleanup runs. The game
            // is not quit and no popup is shown.
            ExitTutoGame();

            return;
        }

        // The shared "go back" path. It cleans up, quits to the background screen, then rewinds to
        // the tutorial selection screen if it is in history, otherwise to the main menu.
        System.Action CloseTutorial = () =>
        {
            //exit
            ExitTutoGame();
            //close tuto-game
            MonoSingleton<GameManager>.Instance.Game.QuitGame(aIsForfeit: false, aScreenToGoTo: EScreen.BackgroundScreen);

            ScreenManager screenManager = MonoSingleton<ScreenManager>.Instance;
            if (screenManager.HasScreenInHistory(EScreen.TutorialSelectionScreen))
            {
                screenManager.RewindHistoryTo(EScreen.TutorialSelectionScreen);
                MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.TutorialSelectionScreen);
            }
            else
            {
                screenManager.RewindHistoryTo(EScreen.MainMenuScreen);
                MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.MainMenuScreen);
            }
            
        };

        // Display popup and quit game
        MonoSingleton<GameManager>.Instance.Game.GameFlow.Pause();

        // Example: with 3 tutorials available, index 0 or 1 offers the next one, while index 2
        // shows the end popup.
        if (CurrentTutorialIndex < AvailableTutorialList.Count - 1)
        {
            GenericPopupInfo yesNoPopup = new GenericPopupInfo
            {
                YesButtonCallback = () =>
                {
                    //exit
                    ExitTutoGame();
                    //close tuto-game
                    MonoSingleton<GameManager>.Instance.Game.QuitGame(aIsForfeit: false, aScreenToGoTo: (EScreen)(-1));
                    //Open next Tuto
                    SelectTutorial(CurrentTutorialIndex + 1);
                    // LaunchTutorialGame re-subscribes GameStartEvent for the new match.
                    // SelectTutorial must run first so CurrentTMTutorial points at the next
                    // tutorial.
                    LaunchTutorialGame();
                },
                NoButtonCallback = CloseTutorial
            };

            // The next tutorial's title key is localized and inserted into the "Tutorial/nextStep"
            // text through string.Format.
            var nextTutorial = (AvailableTutorialList[CurrentTutorialIndex + 1] as TM_Tutorial).TitleLocalization;
            string popupMessage = string.Format(LocalizationInterface.GetLocalizedText("Tutorial/nextStep"), LocalizationInterface.GetLocalizedText(nextTutorial));
            GenericPopup.Show(EGenericPopupPreset.YesNo, string.Empty, popupMessage, yesNoPopup);
        }
        else
        {
            GenericPopupInfo okPopup = new GenericPopupInfo
            {
                OkButtonCallback = CloseTutorial
            };

            string locKey = "Tutorial/tutoEnd";
            GenericPopup.Show(EGenericPopupPreset.YesOnly, string.Empty, LocalizationInterface.GetLocalizedText(locKey), okPopup);
        }
    }

    private void OnCreateGameData()
    {
        // Stores the forced card list in CardsToAvoidInDeck of the game variant info.
        MonoSingleton<GameManager>.Instance.Game.GameInfo.GameVariantInfo.CardsToAvoidInDeck = GetForcedCards();
    }

    private void OnServerGameStarted(GameConfigurationData aGameConfig)
    {
        // Detaches itself so a later start event, such as one from another match, does not reload
        // the scene through this handler.
        MonoSingleton<NordadexManager>.Instance.ServerConnection.GameStartEvent -= this.OnServerGameStarted;

        MonoSingleton<GameManager>.Instance.LoadGamescene();
    }

    public void OnGameLeft()
    {
        // Unsubscribes before stopping, so leaving a game triggers StopTutorial only once per
        // subscription.
        MonoSingleton<GameManager>.Instance.Game.OnGameLeft -= OnGameLeft;
        StopTutorial();
    }

}
