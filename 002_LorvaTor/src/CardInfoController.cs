/*
 * Fills a card view's text fields from localization entries keyed by the card id. Each key is a
 * fixed prefix plus the id padded to three digits, so card 7 reads Card/cardaction_007. A lookup
 * that returns its own key is treated as a missing entry, and that field is hidden. Action, effect
 * and requirement text are also hidden when the card has no items of that kind.
 */
using TMPro;
using UnityEngine;
using LorvaTor;
using LorvaTor.Localization;

public class CardInfoController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_TxtCardTitle;

    [SerializeField]
    private TextMeshProUGUI m_TxtCardAction;

    [SerializeField]
    private TextMeshProUGUI m_TxtCardEffect;

    [SerializeField]
    private TextMeshProUGUI m_TxtCardRequirements;

    [SerializeField]
    private TextMeshProUGUI m_TxtCardDescription;

    [SerializeField]
    private TextMeshProUGUI m_txtFlavour;

    public void ConfigureText(TM_CardData aCardData)
    {
        string cardID = aCardData.CardId.ToString("000");

        m_TxtCardTitle.text = aCardData.GetLocalizedName(false);
        string localizedText;

        string actionLabel = "Card/cardaction_" + cardID;
        localizedText = LocalizationInterface.GetLocalizedText(actionLabel);
        if (aCardData.Actions.Count > 0 && localizedText != actionLabel)
        {
            m_TxtCardAction.text = localizedText;
        }
        else
        {
            // Fields are only ever deactivated here, never reactivated. Reusing this view for
            // another card keeps earlier hidden fields hidden.
            m_TxtCardAction.gameObject.SetActive(false);
        }
        
        string effLabel = "Card/cardeffect_" + cardID;
        localizedText = LocalizationInterface.GetLocalizedText(effLabel);
        if (aCardData.PassiveEffects.Count > 0 && localizedText != effLabel)
        {
            m_TxtCardEffect.text = localizedText;
        }
        else
        {
            m_TxtCardEffect.gameObject.SetActive(false);
        }
        
        string reqLabel = "Card/cardrequirement_" + cardID;
        localizedText = LocalizationInterface.GetLocalizedText(reqLabel);
        if (aCardData.Requirements.Count > 0 && localizedText != reqLabel)
        {
            m_TxtCardRequirements.text = localizedText;
        }
        else
        {
            m_TxtCardRequirements.gameObject.SetActive(false);
        }
        
        string descLabel = "Card/carddescription_" + cardID;
        localizedText = LocalizationInterface.GetLocalizedText(descLabel);
        if (localizedText != descLabel)
        {
            m_TxtCardDescription.text = localizedText;
        }
        else
        {
            m_TxtCardDescription.gameObject.SetActive(false);
        }

        // The flavour field is optional on the prefab; when it is unassigned, no flavour lookup
        // happens.
        if(m_txtFlavour != null)
        {
            string flavourLabel = "Card/cardflavour_" + cardID;
            localizedText = LocalizationInterface.GetLocalizedText(flavourLabel);
            if (localizedText != flavourLabel)
            {
                m_txtFlavour.text = localizedText;
            }
            else
            {
                m_txtFlavour.gameObject.SetActive(false);
            }
        }
    }
    
}
