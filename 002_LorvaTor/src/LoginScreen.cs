/*
 * Runs a login form. Start fills in the username from TM_NordadexManager, hides the error panel
 * and subscribes to the manager's connection events. The login button sends the credentials and
 * locks the form until one of those events arrives. On success the configuration is saved and the
 * screen is left; on failure a localized message is picked from the error code and shown. The
 * sign-up path received in InitInfo goes into every LogConnectTorsaNix call and is handed on to
 * the register and reset-password screens.
 */
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class LoginScreen : BaseScreen
{
    public CanvasGroup UICanvasGroup;
    public TMP_InputField UsernameInputField;
    public TMP_InputField PasswordInputField;
    [SerializeField] private TextMeshProUGUI ErrorMessageText;

    private string m_SignUpPath = string.Empty;

    void Start()
    {
        TM_NordadexManager nordadexManager = TM_NordadexManager.Instance;
        UsernameInputField.text = nordadexManager.GetLoginUsername();
        ShowErrorMsg(false);
        // These handlers are removed in OnDestroy, so the manager does not keep calling into a
        // destroyed screen.
        nordadexManager.OnConnectionSuccess += ConnectionSuccess;
        nordadexManager.OnConnectionFailed += ConnectionFailed;
    }

    private void OnDestroy()
    {
        // Unsubscribing is skipped when the manager singleton no longer exists, so teardown never
        // touches a missing instance.
        if (MonoSingleton<NordadexManager>.IsInstantiated)
        {
            TM_NordadexManager nordadexManager = TM_NordadexManager.Instance;
            nordadexManager.OnConnectionSuccess -= ConnectionSuccess;
            nordadexManager.OnConnectionFailed -= ConnectionFailed;
        }

        base.OnDestroy();
    }

    public override void InitInfo(object aInitInfo = null)
    {
        base.InitInfo(aInitInfo);

        if (aInitInfo != null)
        {
            // An init object that is not a string becomes null through the as cast and replaces
            // any earlier path.
            m_SignUpPath = aInitInfo as string;
        }
    }

    private void ConnectionSuccess()
    {
        // Unlocks the form that OnLoginButtonTriggered locked, before the screen is left.
        UICanvasGroup.interactable = true;
        MonoSingleton<ApplicationManager>.Instance.SaveGameConfiguration(false);
        
        MonoSingleton<TM_AmplitudeManager>.Instance.LogConnectTorsaNixStop(m_SignUpPath, true, string.Empty);
        OnBackButtonClick();
    }

    private void ConnectionFailed(int aErrorCode)
    {
        UICanvasGroup.interactable = true;
        Debug.Log("Connection Failed error Code : " + aErrorCode);
        string localizationKey = string.Empty;
        string eventErrorReason;
        // Only -1 is treated as a lost server connection. Any other code, for example 3, is
        // reported as a wrong password or email and also clears the password field.
        if (aErrorCode == -1)
        {
            localizationKey = "ErrorMsg/JoinDenied_1";
            eventErrorReason = "no_server_connection";
        }
        else
        {
            localizationKey = "ErrorMsg/IncorrectPassEmailMsg";
            eventErrorReason = "wrong_password";
            PasswordInputField.text = string.Empty;
        }

        MonoSingleton<TM_AmplitudeManager>.Instance.LogConnectTorsaNixStop(m_SignUpPath, false, eventErrorReason);        

        ErrorMessageText.text = LocalizationInterface.GetLocalizedText(localizationKey);
        ShowErrorMsg(true);
    }

    public void OnRegisterButtonTriggered()
    {
        AudioInterface.PlaySound("SFX_MENU_CONFIRM");
        MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.RegisterScreen, string.Empty, m_SignUpPath);
        MonoSingleton<ScreenManager>.Instance.HideScreen(this);
    }

    public void OnLoginButtonTriggered()
    {
        AudioInterface.PlaySound("SFX_MENU_CONFIRM");
        MonoSingleton<NordadexManager>.Instance.Login(UsernameInputField.text, PasswordInputField.text);
        // Locking the canvas group blocks repeat submissions while the request is pending. Only
        // ConnectionSuccess or ConnectionFailed unlocks it again.
        UICanvasGroup.interactable = false;
        MonoSingleton<TM_AmplitudeManager>.Instance.LogConnectTorsaNixStart(m_SignUpPath);
    }

    /// <summary>
    /// Any edit to either field hides an error from an earlier attempt.
    /// </summary>
    public void OnUsernameChanged(string aNewUsername)
    {
        ShowErrorMsg(false);
    }

    public void OnPasswordChanged(string aNewPassword)
    {
        ShowErrorMsg(false);
    }

    private void ShowErrorMsg(bool aShow)
    {
        // Toggling the parent object shows or hides the whole error panel, not just its text.
        ErrorMessageText.transform.parent.gameObject.SetActive(aShow);
    }

    public void OnForgotPasswordClick(bool aShow)
    {
        AudioInterface.PlaySound("SFX_MENU_CONFIRM");
        MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.ResetPasswordScreen, string.Empty, m_SignUpPath);
        MonoSingleton<ScreenManager>.Instance.HideScreen(this);
    }

}
