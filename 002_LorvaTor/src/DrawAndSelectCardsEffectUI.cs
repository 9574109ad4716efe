/*
 * Fills the description label with the localized draw-cards template for a draw-and-select effect.
 */
using UnityEngine;
using TMPro;
using LorvaTor.Localization;

public class DrawAndSelectCardsEffectUI : BaseCardEffectUI
{
    [Header("UI")]
    [SerializeField]
    private TextMeshProUGUI m_TxtDescription;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        DrawAndSelectCardsEffect drawAndSelectCardEffect = aCardEffect as DrawAndSelectCardsEffect;
        if (drawAndSelectCardEffect == null)
        {
            return;
        }

        // The template receives the draw count, the keep count and their difference. Drawing 4 and
        // keeping 1 passes 4, 1 and 3.
        m_TxtDescription.text = string.Format(
            LocalizationInterface.GetLocalizedText("Card/DrawCards"),
            drawAndSelectCardEffect.NumCardsToDraw,
            drawAndSelectCardEffect.NumCardsToKeep,
            drawAndSelectCardEffect.NumCardsToDraw - drawAndSelectCardEffect.NumCardsToKeep);
    }
}
