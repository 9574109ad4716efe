/*
 * Tooltip shared by card rows. Initialize loads a card's data, colours the header and outline by
 * card colour, fills the description for the mode, sets the image and marks the panel initialized.
 * ShowPanel acts only on an initialized panel, and hiding clears the flag. Each show therefore
 * needs a fresh Initialize, which is the order BaseCardInfoElement follows on hover.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CardInfoTooltipPanel : TogglePanel
{
    public enum ECardInfoTooltipMode
    {
        Action,
        Effect,
        Resource,
        VictoryPoints
    }

    [Header("Standard Tooltip Info")]
    [SerializeField]
    private TextMeshProUGUI m_TitleText;
    [SerializeField]
    private TextMeshProUGUI m_DescriptionText;
    [SerializeField]
    private Image m_CardImage;

    [Header("Card Actions Info")]
    [SerializeField]
    private TextMeshProUGUI m_RequirementsText;

    [Header("Card Resource Info")]
    [SerializeField]
    private GameObject m_VictoryPointElement;
    [SerializeField]
    private VictoryPointController m_VictoryPointController;
    
    [Header("Card Color Info")]
    [SerializeField]
    private Image m_CardHeader;
    [SerializeField]
    private Image m_CardOutline;

    private bool m_IsInitialized = false;

    private TM_CardData m_cardData;

    public void Initialize(int aCardId, ECardInfoTooltipMode aMode)
    {
        m_cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardId);

        // An unknown card id returns before anything is set, leaving m_IsInitialized as it was.
        if (m_cardData == null)
        {
            return;
        }

        m_TitleText.text = m_cardData.GetLocalizedName(false);

        if (m_CardHeader != null)
        {
            m_CardHeader.color = GameManager.Instance.DataSet.ColorBank.GetCardColorDefinition(m_cardData.Color).MainColor;
        }        
        
        if (m_CardOutline != null)
        {
            m_CardOutline.color = GameManager.Instance.DataSet.ColorBank.GetCardColorDefinition(m_cardData.Color).HighlightColor;
        }

        // The victory point block starts hidden, so only Resource mode can reveal it.
        if (m_VictoryPointElement != null)
        {
            m_VictoryPointElement.SetActive(false);
        }

        switch (aMode)
        {
            case ECardInfoTooltipMode.Action:
            {
                ConfigureCardActionTooltip(aCardId);
                break;
            }
            case ECardInfoTooltipMode.Effect:
            {
                ConfigureCardEffectTooltip(aCardId);
                break;
            }
            case ECardInfoTooltipMode.Resource:
            {
                ConfigureCardResourceTooltip(aCardId);
                break;
            }
            case ECardInfoTooltipMode.VictoryPoints:
            {
                ConfigureCardVictoryPointsTooltip(aCardId);
                break;
            }
        }

        m_CardImage.sprite = m_cardData.Image;

        m_IsInitialized = true;
    }

    public override void ShowPanel(bool aShow)
    {
        // Calls made before Initialize, or after a hide, do nothing, including a second hide.
        if (!m_IsInitialized)
        {
            return;
        }

        base.ShowPanel(aShow);

        if (aShow)
        {
            if (m_VictoryPointController != null)
            {
                // Forces the victory point layout to be computed now rather than at the next
                // layout pass.
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_VictoryPointController.GetComponent<RectTransform>());
            }
        }
        else
        {
            m_IsInitialized = false;
        }
    }

    private void ConfigureCardActionTooltip(int aCardId)
    {
        m_DescriptionText.text = m_cardData.GetLocalizedAction();
    }

    private void ConfigureCardEffectTooltip(int aCardId)
    {
        m_DescriptionText.text = m_cardData.GetLocalizedEffect();
    }

    private void ConfigureCardVictoryPointsTooltip(int aCardId)
    {
        m_DescriptionText.text = m_cardData.GetLocalizedVictoryPointDescription();
    }

    private void ConfigureCardResourceTooltip(int aCardId)
    {
        // Cards with passive effects show their effect text; others show their action text.
        if (m_cardData.PassiveEffects.Count > 0)
        {
            m_DescriptionText.text = m_cardData.GetLocalizedEffect();
        }
        else
        {
            m_DescriptionText.text = m_cardData.GetLocalizedAction();
        }

        // Same card as m_cardData, looked up again by id.
        TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardId);

        if (cardData.VictoryPointEffect != null)
        {
            // Clears the previous card's victory point content before the new effect is
            // configured.
            m_VictoryPointController.Cleanup();
            m_VictoryPointController.ConfigureBaseVPEffect(cardData.VictoryPointEffect);
            m_VictoryPointElement.SetActive(true);            
        }
        else
        {
            m_VictoryPointElement.SetActive(false);
        }
    }
}
