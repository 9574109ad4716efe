/*
 * Renders a cost-reduction effect as a negative amount, plus the tag icon when the discount
 * applies only to tagged cards.
 */
using TMPro;
using UnityEngine;

public class ReduceCostEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtReduceCostAmount;
    [SerializeField]
    private CardTagUI m_CardTagUI;

    #region Public Methods

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        var reduceCostEffect = aCardEffect as ReduceCostEffect;
        if (reduceCostEffect == null)
        {
            return;
        }

        // Negated for display, so a ReducedValue of 3 prints as -3.
        m_TxtReduceCostAmount.text = (-reduceCostEffect.ReducedValue).ToString();

        if (reduceCostEffect.DiscountOnTag)
        {
            m_CardTagUI.SetTag(reduceCostEffect.TagRequirement);
        }
        else
        {
            // An untagged discount hides the tag icon instead of leaving it empty.
            m_CardTagUI.gameObject.SetActive(false);
        }
    }

    #endregion
}
