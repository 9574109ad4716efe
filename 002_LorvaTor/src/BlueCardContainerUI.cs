/*
 * Fills the text and effect area of a blue card. The description comes from a localization key
 * built from the card ID, and passive effects or actions are handed to their controllers. A lookup
 * that returns its own key is treated as missing text and hides the description label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using LorvaTor.Localization;

public class BlueCardContainerUI : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_TxtDescription;

    [SerializeField]
    private CardEffectController m_CardEffectController;

    [SerializeField]
    private CardActionController m_CardActionController;

    public void SetDescription(string aDescription)
    {
        m_TxtDescription.text = aDescription;
    }

    public void ConfigurePassiveEffects(int aCardID, List<TM_CardEffect> aPassiveEffects)
    {
        // The ID is zero-padded to three digits, so card 7 gives the key Card/cardeffect_007.
        string errorString = "Card/cardeffect_" + aCardID.ToString("000");
        string actDescription = LocalizationInterface.GetLocalizedText(errorString);
        m_TxtDescription.text = actDescription;
        if (actDescription == errorString)
        {
            m_TxtDescription.text = "...";
            m_TxtDescription.gameObject.SetActive(false);
        }

        m_CardEffectController.ConfigureEffects(aPassiveEffects);
    }

    public void ConfigureActions(int aCardID, List<TM_CardAction> aCardActions)
    {
        string errorString = "Card/cardaction_" + aCardID.ToString("000");
        string actDescription = LocalizationInterface.GetLocalizedText(errorString);
        m_TxtDescription.text = actDescription;
        if (actDescription == errorString)
        {
            m_TxtDescription.text = string.Empty;
            m_TxtDescription.gameObject.SetActive(false);
        }

        // A LookAtCard or PeekAndGainOnTagCard action hides the description even when a
        // translation exists. One match is enough, so the loop stops there.
        foreach (TM_CardAction cardAction in aCardActions)
        {
            if (cardAction.ActionType == ECardAction.LookAtCard || cardAction.ActionType == ECardAction.PeekAndGainOnTagCard)
            {
                m_TxtDescription.text = String.Empty;
                m_TxtDescription.gameObject.SetActive(false);
                break;
            }
        }

        // Actions go to the controller whether or not the description was hidden.
        m_CardActionController.ConfigureActions(aCardActions);
    }
}
