/*
 * Lets the player pick the interface language from six buttons, disabling the button of the
 * language currently stored in the configuration settings. A click passes the language name, which
 * is applied to localization and to the settings and logged as a setting change with old and new
 * values. The buttons are then updated to show the new language, and the configuration is saved.
 */
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using UnityEngine;
using UnityEngine.UI;  
using LorvaTor.Audio;

public class SettingScreen : BaseScreen
{
    [Header("Languages")]
    public Button ButtonEnglish;
    public Button ButtonFrench;
    public Button ButtonGerman;
    public Button ButtonSpanish;
    public Button ButtonItalian;
    public Button ButtonSwedish;

    #region Mono behaviour method

    private void Start()
    {
        SetCurrentLanguageButton();
    }

    #endregion

    #region Private methods

    private void SetCurrentLanguageButton()
    {
        string currentLanguage = ApplicationManager.Instance.Configuration.Settings.Language;

        // Names are compared exactly, so a stored language outside these six leaves every button
        // enabled.
        ButtonEnglish.interactable = currentLanguage != "English";
        ButtonFrench.interactable = currentLanguage != "French";
        ButtonGerman.interactable = currentLanguage != "German";
        ButtonSpanish.interactable = currentLanguage != "Spanish";
        ButtonItalian.interactable = currentLanguage != "Italian";
        ButtonSwedish.interactable = currentLanguage != "Swedish";
    }

    #endregion

    #region Public methods

    public void OnLanguageButtonTriggered(string aLanguage)
	{
        AudioInterface.PlaySound("SFX_MENU_CONFIRM", 1f, 0f, 0f, null);

        // Read before it is overwritten, so the analytics event can report both the old and the
        // new value.
        string oldLanguage = ApplicationManager.Instance.Configuration.Settings.Language;

        LocalizationInterface.Language = aLanguage;
        ApplicationManager.Instance.Configuration.Settings.Language = aLanguage;

        MonoSingleton<TM_AmplitudeManager>.Instance.LogSettingChangeEvent("language", oldLanguage, aLanguage);

        // Refreshing the buttons disables the one just chosen.
        SetCurrentLanguageButton();

        ApplicationManager.Instance.SaveGameConfiguration(false);
    }
    #endregion
}
