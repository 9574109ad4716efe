/*
 * Password reset screen. OnResetPasswordClick looks up the account by the typed email. An empty
 * result shows a bad-email message. Otherwise the first match's user id is sent to ResetPassword,
 * and on success the previous screen returns and a confirmation popup is shown. Failures of either
 * request show the same failure popup. Editing the email hides the error, and the register button
 * moves to RegisterScreen, forwarding the sign-up path received in InitInfo.
 */
using TorsaNix.RestApi;
using TorsaNix.Web;
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ResetPasswordScreen : BaseScreen
{
    [SerializeField]
    private TMP_InputField emailInputField;

    [SerializeField]
    private TextMeshProUGUI errorMessageText;

    private const string CONTACT_SUPPORT_URL = "https://support.example/a/game/?contact=1";

    private string signUpPath = string.Empty;

    public override void InitInfo(object initInfo = null)
    {
        base.InitInfo(initInfo);
        if (initInfo != null)
        {
            signUpPath = initInfo as string;
        }
        ShowErrorMsg(false);
    }

    private void OnSearchForUserSuccess(List<UserSearchResult> userSearchResult)
    {
        // No account uses this email. The error stays on this screen and no reset request is sent.
        if (userSearchResult.Count == 0)
        {
            ShowErrorMsg(true);
            errorMessageText.text = LocalizationInterface.GetLocalizedText("Menus/ResetPasswordBadEmail");
        }
        else
        {
            // Only the first search result is used when several accounts match.
            int userID = userSearchResult[0].UserId;
            MonoSingleton<NordadexManager>.Instance.RestApi.ResetPassword(userID, OnResetPasswordSuccess, OnResetPasswordFailure);
        }
    }

    private void OnResetPasswordSuccess()
    {
        MonoSingleton<ScreenManager>.Instance.ShowLastScreen();
        MonoSingleton<ScreenManager>.Instance.HideScreen(this, false);
        GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText("Menus/ResetPasswordSuccess"));
    }

    private void OnResetPasswordFailure(WebError error)
    {
        GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText("Menus/ResetPasswordFailure"));
    }

    public void OnRegisterButtonTriggered()
    {
        AudioInterface.PlaySound("SFX_MENU_CONFIRM", 1f, 0f, 0f, null);
        MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.RegisterScreen, string.Empty, signUpPath);
        MonoSingleton<ScreenManager>.Instance.HideScreen(this, true);
    }

    public void OnEmailChanged(string newUsername)
    {
        ShowErrorMsg(false);
    }

    private void ShowErrorMsg(bool show)
    {
        // Shows or hides the text's parent object, so the panel around the message toggles with
        // it.
        errorMessageText.transform.parent.gameObject.SetActive(show);
    }

    public void OnResetPasswordClick()
    {
        try
        {
            // SearchByEmail may throw ArgumentException synchronously, which is reported as an
            // invalid email before any request is sent.
            MonoSingleton<NordadexManager>.Instance.RestApi.SearchByEmail(emailInputField.text, Extras.None, OnSearchForUserSuccess, OnResetPasswordFailure);
        }
        catch (ArgumentException)
        {
            ShowErrorMsg(true);
            errorMessageText.text = LocalizationInterface.GetLocalizedText("ErrorMsg/InvalidEmail");
        }
        // The sound and the analytics event run after the try/catch, so they fire whether or not
        // the email was accepted.
        AudioInterface.PlaySound("SFX_MENU_CONFIRM", 1f, 0f, 0f, null);
        MonoSingleton<TM_AmplitudeManager>.Instance.OnRequestResetPassword();
    }

    public void OnContactSupportClick()
    {
        Helpshift.HelpshiftSdk.getInstance().showConversation();
        AudioInterface.PlaySound("SFX_MENU_CONFIRM", 1f, 0f, 0f, null);
    }
}
