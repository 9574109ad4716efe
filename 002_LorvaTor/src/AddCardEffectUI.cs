/*
 * Shows how many cards an add-card effect adds. The number is written only when the quantity is
 * above 1; a quantity of 1, 0 or less hides the label instead.
 */
using UnityEngine;
using TMPro;

public class AddCardEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtCardAmount;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        AddCardEffect addCardEffect = aCardEffect as AddCardEffect;
        if (addCardEffect == null)
        {
            return;
        }

        if (addCardEffect.Quantity > 1)
        {
            m_TxtCardAmount.text = addCardEffect.Quantity.ToString();
        }
        else
        {
            m_TxtCardAmount.gameObject.SetActive(false);
        }
    }
}
