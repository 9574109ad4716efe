/*
 * Handles the options menu buttons. Menu buttons switch screens through ScreenManager, passing
 * OptionScreen as the second argument. The support button opens the Helpshift FAQ. Each social
 * button logs an analytics redirect event with the network's name and then opens an external URL.
 * Every handler ends by playing the menu confirm sound.
 */
using DG.Tweening;
using DG.Tweening.Core.Enums;
using LorvaTor.Audio;
using LorvaTor.InputModule;
using LorvaTor.LoggerModule;
using LorvaTor.ScreenModule;
using LorvaTor.Localization;
using TMPro;
using UnityEngine;

public class OptionScreen : BaseScreen
{
    /// <summary>
    /// These are static and not readonly, so any code can replace the links, and the handlers read
    /// them at click time.
    /// </summary>
    public static string SupportUrl = "https://support.example/faq/";
    public static string TwitterLink = "https://twitter.com/examplestudio";
    public static string TwitterFrenchLink = "https://twitter.com/examplestudio_fr";
    public static string FacebookLink = "https://www.facebook.com/ExampleStudio";
    public static string YoutubeLink = "https://www.youtube.com/examplestudio";
    public static string InstagramLink = "https://www.instagram.com/examplestudio/";

    [Header("Version")]
    [SerializeField] TextMeshProUGUI VersionTxt;

    /// <summary>
    /// The version label is filled only when ScreenManager reports the credit screen as shown at
    /// the moment Start runs. Otherwise the label keeps the text it already had.
    /// </summary>
    void Start()
    {
        if (ScreenManager.Instance.IsScreenShown(EScreen.CreditScreen))
        {
            VersionTxt.text = "Version " + LorvaTor.VersionModule.VersionManager.ApplicationVersionNumber.GetVersionStr();
        }
    }

    public void OnSettingButtonTriggered()
    {
        ScreenManager.Instance.ChangeScreen(EScreen.SettingScreen, EScreen.OptionScreen);
        AudioInterface.PlaySound(AudioNames.SFX_MENU_CONFIRM);
    }

    public void OnRulesButtonTriggered()
    {
        ScreenManager.Instance.ChangeScreen(EScreen.RuleScreen, EScreen.OptionScreen);
        AudioInterface.PlaySound(AudioNames.SFX_MENU_CONFIRM);
    }

    public void OnSupportButtonTriggered()
    {
        // Opens the FAQ through the Helpshift SDK singleton rather than through
        // Application.OpenURL.
        Helpshift.HelpshiftSdk.getInstance().showFAQs();
        AudioInterface.PlaySound(AudioNames.SFX_MENU_CONFIRM);

    }

    public void OnCreditButtonTriggered()
    {
        ScreenManager.Instance.ChangeScreen(EScreen.CreditScreen, EScreen.OptionScreen);
        AudioInterface.PlaySound(AudioNames.SFX_MENU_CONFIRM);
    }

    public void OnLegalButtonTriggered()
    {
        ScreenManager.Instance.ChangeScreen(EScreen.LegalScreen, EScreen.OptionScreen);
        AudioInterface.PlaySound(AudioNames.SFX_MENU_CONFIRM);
    }


    public void OnTwitterButtonTriggered()
    {
        TM_AmplitudeManager.Instance.LogSocialNetworkNordadexRedirectEvent("twitter");
        // The French link is used only when the language name equals the exact string "French".
        // Every other value, null included, falls back to the default link.
        string link = LocalizationInterface.Language == "French" ? TwitterFrenchLink : TwitterLink;
        Application.OpenURL(link);
        AudioInterface.PlaySound(AudioNames.SFX_MENU_CONFIRM);
    }

    public void OnFacebookButtonTriggered()
    {
        TM_AmplitudeManager.Instance.LogSocialNetworkNordadexRedirectEvent("facebook");
        Application.OpenURL(FacebookLink);
        AudioInterface.PlaySound(AudioNames.SFX_MENU_CONFIRM);
    }

    public void OnYoutubeButtonTriggered()
    {
        TM_AmplitudeManager.Instance.LogSocialNetworkNordadexRedirectEvent("youtube");
        Application.OpenURL(YoutubeLink);
        AudioInterface.PlaySound(AudioNames.SFX_MENU_CONFIRM);
    }

    public void OnInstagramButtonTriggered()
    {
        TM_AmplitudeManager.Instance.LogSocialNetworkNordadexRedirectEvent("instagram");
        Application.OpenURL(InstagramLink);
        AudioInterface.PlaySound(AudioNames.SFX_MENU_CONFIRM);
    }
}
