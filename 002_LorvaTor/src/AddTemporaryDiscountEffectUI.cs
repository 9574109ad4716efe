/*
 * Shows a temporary discount either as a card-cost label or as a spawned global parameter widget,
 * chosen by the discount type. Discount types other than these two change nothing.
 */
using UnityEngine;
using TMPro;

public class AddTemporaryDiscountEffectUI : BaseCardEffectUI
{
    [Header("Card Cost")]
    [SerializeField]
    private GameObject m_CardCostContainer;

    [SerializeField]
    private TextMeshProUGUI m_TxtCardDiscount;

    [Header("Global Parameter")]
    [SerializeField]
    private GlobalParameterValueEffectReqUI m_GlobalParameterPrefab;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        AddTemporaryDiscountEffect addTemporaryDiscountEffect = aCardEffect as AddTemporaryDiscountEffect;
        if (addTemporaryDiscountEffect == null)
        {
            return;
        }

        switch (addTemporaryDiscountEffect.DiscountType)
        {
            case ETemporaryDiscountType.Card:
                m_CardCostContainer.SetActive(true);
                // The value is negated for display, so a discount value of 2 shows as -2.
                m_TxtCardDiscount.text = (-1 * addTemporaryDiscountEffect.Value).ToString();
                break;
            case ETemporaryDiscountType.GlobalParameter:
                m_CardCostContainer.SetActive(false);
                // The global parameter widget is parented to this object's own transform and
                // receives the value without negation.
                GlobalParameterValueEffectReqUI component = Instantiate<GlobalParameterValueEffectReqUI>(m_GlobalParameterPrefab, transform);
                component.ConfigureValueModifier(addTemporaryDiscountEffect.Value);
                break;
        }
    }
}
