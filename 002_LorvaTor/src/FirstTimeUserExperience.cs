/*
 * Offers the tutorial through a yes/no popup with a localized title and question. Only the Yes
 * callback is set, and it starts the first tutorial.
 */
using LorvaTor.Localization;
using LorvaTor.ScreenModule;

public static class FirstTimeUserExperience
{
    const string STRING_ASK_TUTORIAL_TERM = "Menus/TutorialFirst";
    const string STRING_SKIP_TUTORIAL = "Board/tab_skip";

    public static void AskForTutorial()
    {
        GenericPopupInfo askTutoPopup = new GenericPopupInfo()
        {
            YesButtonCallback = StartTutorialGame
        };

        GenericPopup.Show(EGenericPopupPreset.YesNo,
            LocalizationInterface.GetLocalizedText("Menus/Tutorial"),
            LocalizationInterface.GetLocalizedText(STRING_ASK_TUTORIAL_TERM),
            askTutoPopup);
    }

    public static void StartTutorialGame()
    {
        // Selects tutorial index 0. If that leaves no current tutorial, an error is logged and
        // nothing is launched.
        TM_TutorialManager.Instance.SelectTutorial(0);

        if (TM_TutorialManager.Instance.CurrentTutorial == null)
        {
            UnityEngine.Debug.LogError("There is no tutorial available !");
            return;
        }
        
        TM_TutorialManager.Instance.LaunchTutorialGame();
    }
}
