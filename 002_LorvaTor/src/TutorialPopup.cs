/*
 * Fills and toggles the tutorial step popup from a TM_TutorialStep. Initialize turns the button,
 * title and message on or off from the step's flags and sets their localized text. Show and Hide
 * toggle the whole popup's game object.
 */
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using LorvaTor.LoggerModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPopup : MonoBehaviour
{
    [Header("References")]
    [SerializeField] TextMeshProUGUI m_TxtTitle;
    [SerializeField] TextMeshProUGUI m_TxtMessage;
    [SerializeField] Button m_BtnOk;
    [SerializeField] TextMeshProUGUI m_BtnLabel;

    public void Initialize(TM_TutorialStep aStep)
    {
        // Hidden parts keep whatever text they had before; only visible parts are rewritten.
        m_BtnOk.gameObject.SetActive(aStep.ShowButton);
        if (aStep.ShowButton)
        {
            m_BtnLabel.text = LocalizationInterface.GetLocalizedText(aStep.ButtonLabelTermId);
        }

        m_TxtTitle.gameObject.SetActive(aStep.ShowTitle);
        if (aStep.ShowTitle)
        {
            m_TxtTitle.text = LocalizationInterface.GetLocalizedText(aStep.TitleTermId);
        }

        m_TxtMessage.gameObject.SetActive(aStep.ShowMessage);
        if(aStep.ShowMessage)
        {
            // The mobile message is used only when OverrideForMobile is set and its key is not
            // empty; otherwise MessageTermId is used.
            m_TxtMessage.text = aStep.OverrideForMobile && !string.IsNullOrEmpty(aStep.MobileMessageTermId)
                ? LocalizationInterface.GetLocalizedText(aStep.MobileMessageTermId)
                : LocalizationInterface.GetLocalizedText(aStep.MessageTermId);
        }
        
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
