/// <summary>
/// Passive card effect that changes how one resource converts for a player. For Steel and Titanium,
/// activation adds the effect's Value to that resource's conversion modifier. For Plant and Heat it
/// adds to the conversion discount instead. The custom value estimates the effect's worth from
/// current production and is 0 when production is 0. Titanium uses the Space tag discount and Steel
/// the Building tag discount, each multiplied by production and GenLeftMultiplier: a discount of 3,
/// production 2 and multiplier 4 give 24. Every other resource yields 0.
/// </summary>
public class ChangeConversionRatePassiveEffect : PlayerPassiveEffect
{
    private ChangeConversionRateEffect m_EffectData;

    public ChangeConversionRatePassiveEffect(int aPlayerID, TM_CardEffect aEffectData) : base(aPlayerID)
    {
        m_EffectData = aEffectData as ChangeConversionRateEffect;
    }

    protected override void ActivatePassiveEffect()
    {
        TM_PassiveValues passiveValues = m_PlayerBoardData.PassiveValues;
        if (m_EffectData.ResourceType == EResourceType.Steel || m_EffectData.ResourceType == EResourceType.Titanium)
        {
            passiveValues.ConversionModifiers[m_EffectData.ResourceType] += m_EffectData.Value;
        }
        else if (m_EffectData.ResourceType == EResourceType.Plant || m_EffectData.ResourceType == EResourceType.Heat)
        {
            // The discount is the base conversion quantity minus the effect's new rate. If the
            // data set gives 8 and Value is 7, the discount grows by 1.
            passiveValues.ConversionDiscounts[m_EffectData.ResourceType] += LorvaTor.MonoSingleton<GameManager>.Instance.DataSet.ConversionDataSet.GetConversionQuantityByResourceType(m_EffectData.ResourceType) - m_EffectData.Value;
        }
    }

    protected override float GetPassiveEffectCustomValue()
    {
        int currentProduction = m_PlayerBoardData.ResourceBank[m_EffectData.ResourceType].ProductionQuantity;
        if (currentProduction == 0) return 0f;

        float currentValue = 0f;
        switch (m_EffectData.ResourceType)
        {
            case EResourceType.Titanium:
            currentValue += m_PlayerBoardData.PlayerDynamicValues.GetResourceDiscountValueByTagType(ETagType.Space, false) * currentProduction * m_PlayerBoardData.PlayerDynamicValues.GenLeftMultiplier;
            break;

            case EResourceType.Steel:
            currentValue += m_PlayerBoardData.PlayerDynamicValues.GetResourceDiscountValueByTagType(ETagType.Building, false) * currentProduction * m_PlayerBoardData.PlayerDynamicValues.GenLeftMultiplier;
            break;
        }
        return currentValue;
    }

    protected override void InitializeData()
    {
    }

    protected override void AttachListeners()
    {
    }

    public override void DetachListeners()
    {
    }
}
