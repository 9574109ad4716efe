using LorvaTor.ScreenModule;
using UnityEngine;

/// <summary>Screen that hold the scrollview of the tutorials</summary>
public class TutorialSelectionScreen : BaseScreen
{
    #region Public methods

    /// <summary>Method that launch the tutorial by his index</summary>
    /// <param name="aTutorialIndex">the index of the tutorial to launch</param>
    public void OnStartTutoClick(int aTutorialIndex)
    {
        TM_TutorialManager.Instance.SelectTutorial(aTutorialIndex);

        // Selection leaves CurrentTutorial null for an unknown index, so nothing is launched.
        if (TM_TutorialManager.Instance.CurrentTutorial == null)
        {
            Debug.LogErrorFormat("The index \"{0}\" is out of range of the available tutorials.", aTutorialIndex);
            return;
        }

        TM_TutorialManager.Instance.LaunchTutorialGame();
    }

    /// <summary>Method that launch the tutorial by his id</summary>
    /// <param name="aTutorialID">the id of the tutorial to launch</param>
    public void OnStartTutoClick(string aTutorialID)
    {
        TM_TutorialManager.Instance.SelectTutorial(aTutorialID);

        // An unknown id leaves no current tutorial, so the launch is skipped.
        if (TM_TutorialManager.Instance.CurrentTutorial == null)
        {
            Debug.LogErrorFormat("The tutorial \"{0}\" isn't an available tutorial.", aTutorialID);
            return;
        }

        TM_TutorialManager.Instance.LaunchTutorialGame();
    }
    #endregion Public methods

}
