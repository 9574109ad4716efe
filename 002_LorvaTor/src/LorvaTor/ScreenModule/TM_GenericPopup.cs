/*
 * Shows a confirmation popup, or skips it and confirms at once.
 */
namespace LorvaTor.ScreenModule
{
    /// <summary>Class that show confirmation popup</summary>
    public static class TM_GenericPopup
    {
        #region Methods

        /// <summary>Method to show the popup if the tutorial doesn't skip it</summary>
        public static void ShowOptionnal(EGenericPopupPreset aPreset, string aTitle, string aMessage, GenericPopupInfo aPopupInfo)
        {
            // The popup is skipped when the active tutorial step sets SkipActionConfirmation or
            // the settings disable confirm dialogs; the step is read only while a tutorial is
            // active. Skipping runs the yes callback directly, and does nothing when aPopupInfo is
            // null.
            if((TM_TutorialManager.Instance.IsTutorialActive()
               && TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep.SkipActionConfirmation == true)
               || ApplicationManager.Instance.Configuration.Settings.DoDisableConfirmDialogs)
            {
                if (aPopupInfo != null)
                {
                    aPopupInfo.YesButtonCallback();
                }
            }
            else
            {
                GenericPopup.Show(aPreset, aTitle, aMessage, aPopupInfo);
            }
        }
        #endregion Methods
    }
}
