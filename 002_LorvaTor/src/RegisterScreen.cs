/*
 * Account registration screen. Each input callback stores its field, immediately marks it valid or
 * invalid in the UI, and recomputes whether Register may be pressed. Pressing Register locks the
 * form and sends the stored name, password, email and newsletter choice to the REST API. On
 * success it logs in with the same credentials, replaces this screen with the main menu, and
 * records analytics with the sign-up path received in InitInfo. On failure it unlocks the form and
 * maps the server's error code onto one of the four field error panels.
 */
using RentaBex.Common.Plugin.Domain;
using TorsaNix.Web;
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RegisterScreen : BaseScreen
{
    /// <summary>
    /// Names must match the server's error code text, because failures are identified by finding
    /// ToString() of these values inside error_code.
    /// </summary>
    public enum ERegisterErrorCode
    {
        None,
        API001,
        API003,
        API006,
        API011,
        API012,
        API013,
    }

    /// <summary>
    /// Character class of forbidden login characters. Any single occurrence rejects the name, so
    /// "john.doe" fails on the dot.
    /// </summary>
    private const string PATTERN_LOGIN = @"[()#|@^*%"";!?:;.,$~]";

    private const string PATTERN_MAIL = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";

    /// <summary>
    /// Inclusive length bounds for a login: x is the minimum and y the maximum.
    /// </summary>
    private static Vector2 UsernameMinMax = new Vector2(4f, 50f);

    public Toggle NewletterToggle;

    public Button RegisterButton;

    public TextMeshProUGUI LoginTxt;

    public TextMeshProUGUI PasswordTxt;

    public TextMeshProUGUI EmailTxt;

    public TextMeshProUGUI ConfirmPasswordTxt;

    public GameObject LoginErrorPanel;

    public GameObject EmailErrorPanel;

    public GameObject PasswordErrorPanel;

    public GameObject ConfirmPasswordErrorPanel;

    public TextMeshProUGUI LoginErrorTxt;

    public TextMeshProUGUI EmailErrorTxt;

    public TextMeshProUGUI PasswordErrorTxt;

    public TextMeshProUGUI ConfirmPasswordErrorTxt;

    public CanvasGroup ContentCanvasGroup;

    private bool m_RegisterToNewsletter;

    /// <summary>
    /// Where registration was reached from. It is passed through InitInfo and only used for the
    /// success analytics event.
    /// </summary>
    private string m_SignUpPath = string.Empty;

    private string m_UserName = string.Empty;

    private string m_Password = string.Empty;

    private string m_ConfirmPassword = string.Empty;

    private string m_Email = string.Empty;

    private void Start()
    {
        // The newsletter flag is seeded from the toggle's initial state, because
        // OnToggleNewsletterModified runs only on later changes.
        m_RegisterToNewsletter = NewletterToggle.isOn;
        LoginErrorPanel.SetActive(false);
        EmailErrorPanel.SetActive(false);
        PasswordErrorPanel.SetActive(false);
        ConfirmPasswordErrorPanel.SetActive(false);
        UpdateRegisterButton();
    }

    private void OnAccountCreationSuccess()
    {
        // Logs in with the stored credentials. The fields must not change between sending the
        // request and this callback.
        MonoSingleton<NordadexManager>.Instance.Login(m_UserName, m_Password);
        MonoSingleton<ScreenManager>.Instance.HideScreen(this, false);
        MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.MainMenuScreen);
        MonoSingleton<TM_AmplitudeManager>.Instance.LogCreateTorsaNixAccount(m_SignUpPath, m_RegisterToNewsletter);
    }

    private void OnAccountCreationFailure(WebError aError)
    {
        // Re-enables the form that OnRegisterButtonTriggerd locked, so the user can correct the
        // input and retry.
        ContentCanvasGroup.interactable = true;
        Debug.Log(aError.error);
        // Every panel is cleared first, so only the error from this response stays visible.
        LoginErrorPanel.SetActive(false);
        EmailErrorPanel.SetActive(false);
        PasswordErrorPanel.SetActive(false);
        ConfirmPasswordErrorPanel.SetActive(false);
        // Server-down failures are shown in the confirm-password panel, since no single field is
        // at fault.
        if (aError.status == 500 || aError.error.Contains("no_response"))
        {
            ConfirmPasswordErrorPanel.SetActive(true);
            ConfirmPasswordErrorTxt.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/ServerDown");
        }
        else
        {
            var nordadexError = (ApiResponseError)(object)aError;
            // The branches are checked in order and only the first code found in error_code is
            // shown.
            if (nordadexError.error_code.Contains(ERegisterErrorCode.API001.ToString()))
            {
                EmailErrorPanel.SetActive(true);
                EmailErrorTxt.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/InvalidEmailMsg");
            }
            else if (nordadexError.error_code.Contains(ERegisterErrorCode.API003.ToString()))
            {
            }
            else if (nordadexError.error_code.Contains(ERegisterErrorCode.API006.ToString()))
            {
                // API006 is split by matching the description text. "Password" is checked before
                // "invalid", and anything else is reported as a missing login.
                if (nordadexError.error_description.Contains("Password"))
                {
                    PasswordErrorPanel.SetActive(true);
                    PasswordErrorTxt.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/WeakPasswordMsg");
                }
                else if (nordadexError.error_description.Contains("invalid"))
                {
                    LoginErrorPanel.SetActive(true);
                    LoginErrorTxt.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/InvalidCharacterLogin");
                }
                else
                {
                    LoginErrorPanel.SetActive(true);
                    LoginErrorTxt.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/NoLoginSet");
                }
            }
            else if (nordadexError.error_code.Contains(ERegisterErrorCode.API011.ToString()))
            {
                EmailErrorPanel.SetActive(true);
                EmailErrorTxt.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/EmailRegisteredMsg");
            }
            else if (nordadexError.error_code.Contains(ERegisterErrorCode.API012.ToString()))
            {
            }
            else if (nordadexError.error_code.Contains(ERegisterErrorCode.API013.ToString()))
            {
                LoginErrorPanel.SetActive(true);
                LoginErrorTxt.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/UsernameUsed");
            }
        }
    }

    private void UpdateRegisterButton()
    {
        // The button is enabled only when the login passes IsValidLogin, the email passes
        // IsValidMail and both password fields are equal. Two empty passwords count as equal.
        RegisterButton.interactable = RegisterScreen.IsValidLogin(m_UserName) && RegisterScreen.IsValidMail(m_Email) && m_Password.Equals(m_ConfirmPassword);
    }

    public override void InitInfo(object aInitInfo = null)
    {
        base.InitInfo(aInitInfo);
        if (aInitInfo != null)
        {
            // A non-string argument becomes null through `as`.
            m_SignUpPath = aInitInfo as string;
        }
    }

    public void OnRegisterButtonTriggerd()
    {
        AudioInterface.PlaySound("SFX_MENU_CONFIRM", 1f, 0f, 0f, null);
        // Locks the form while the request is pending. The failure path unlocks it, and the
        // success path leaves the screen.
        ContentCanvasGroup.interactable = false;
        MonoSingleton<NordadexManager>.Instance.RestApi.CreateNewAccount(m_UserName, m_Password, m_Email, m_RegisterToNewsletter, OnAccountCreationSuccess, OnAccountCreationFailure);
    }

    public void OnUsernameModified(string aNewUsername)
    {
        m_UserName = aNewUsername;
        // The error shown is always the length message, even when the name was rejected for a
        // forbidden character.
        if (RegisterScreen.IsValidLogin(aNewUsername))
        {
            LoginTxt.color = Color.white;
            LoginErrorPanel.SetActive(false);
        }
        else
        {
            LoginTxt.color = Color.red;
            LoginErrorPanel.SetActive(true);
            LoginErrorTxt.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/UsernameLengthError");
        }
        UpdateRegisterButton();
    }

    public void OnEmailModified(string aNewEmail)
    {
        m_Email = aNewEmail;
        if (RegisterScreen.IsValidMail(aNewEmail))
        {
            EmailTxt.color = Color.white;
            EmailErrorPanel.SetActive(false);
        }
        else
        {
            EmailTxt.color = Color.red;
            EmailErrorPanel.SetActive(true);
            EmailErrorTxt.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/InvalidEmail");
        }
        UpdateRegisterButton();
    }

    public void OnPasswordModified(string aNewPassword)
    {
        m_Password = aNewPassword;
        // The password and its confirmation are re-compared on edits to either one, so the
        // mismatch panel follows whichever field changed last.
        ValidatePasswordsEqual();
        UpdateRegisterButton();
    }

    public void OnPasswordConfirmationModified(string aNewPasswordConfirmation)
    {
        m_ConfirmPassword = aNewPasswordConfirmation;
        ValidatePasswordsEqual();
        UpdateRegisterButton();
    }

    private void ValidatePasswordsEqual()
    {
        if (m_Password.Equals(m_ConfirmPassword))
        {
            ConfirmPasswordErrorPanel.SetActive(false);
            ConfirmPasswordTxt.color = Color.white;
        }
        else
        {
            ConfirmPasswordTxt.color = Color.red;
            ConfirmPasswordErrorPanel.SetActive(true);
        }
    }

    public void OnToggleNewsletterModified(bool aRegisterValue)
    {
        m_RegisterToNewsletter = aRegisterValue;
    }

    public void OnCancelButtonPushed()
    {
        AudioInterface.PlaySound("SFX_MENU_CANCEL", 1f, 0f, 0f, null);
        OnBackButtonClick();
    }

    public static bool IsValidMail(string aString)
    {
        if (string.IsNullOrEmpty(aString))
        {
            return false;
        }
        // Null or empty input returns false before the regex runs.
        return Regex.IsMatch(aString, PATTERN_MAIL, RegexOptions.IgnoreCase);
    }

    public static bool IsValidLogin(string aString)
    {
        if (string.IsNullOrEmpty(aString))
        {
            return false;
        }
        // An int length is compared with float bounds: "abc" (3) fails, "abcd" (4) passes this
        // check, and a 51-character name fails.
        if (aString.Length < UsernameMinMax.x || aString.Length > UsernameMinMax.y)
        {
            return false;
        }
        // Valid only when no forbidden character is found anywhere in the string.
        return !Regex.IsMatch(aString, PATTERN_LOGIN, RegexOptions.IgnoreCase | RegexOptions.Singleline);
    }
}
