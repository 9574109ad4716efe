/*
 * Writes the value of an IncreaseVictoryPointEffect into the victory points label. Any other
 * effect type leaves the label as the prefab set it.
 */
using UnityEngine;
using TMPro;

public class IncreaseVictoryPointsEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtVictoryPoints;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        IncreaseVictoryPointEffect victoryPointEffect = aCardEffect as IncreaseVictoryPointEffect;
        if (victoryPointEffect == null)
        {
            return;
        }

        m_TxtVictoryPoints.text = victoryPointEffect.Value.ToString();
    }
}
