/// <summary>
/// Passive card effect that changes card requirements for one player. The constructor downcasts the
/// effect data with `as`, so data of another type leaves m_EffectData null. Activation adds
/// ValueModifier to GlobalRequirementsModifier only when the requirement is GlobalParameterValue;
/// every other requirement kind changes nothing. The custom value reports the player's
/// DiscountGlobalParameter for that kind and 0 otherwise.
/// </summary>
public class ChangeCardRequirementPassiveEffect : PlayerPassiveEffect
{
    private ChangeRequirementEffect m_EffectData;

    public ChangeCardRequirementPassiveEffect(int aPlayerID, TM_CardEffect aEffectData) : base (aPlayerID)
    {
        m_EffectData = aEffectData as ChangeRequirementEffect;
    }

    protected override void ActivatePassiveEffect()
    {
        TM_PassiveValues passiveValues = m_PlayerBoardData.PassiveValues;
        switch (m_EffectData.RequirementToChange)
        {
            case ECardRequirement.GlobalParameterValue:
            passiveValues.GlobalRequirementsModifier += m_EffectData.ValueModifier;
            break;
        }
    }

    protected override float GetPassiveEffectCustomValue()
    {
        float currentValue = 0f;
        switch (m_EffectData.RequirementToChange)
        {
            case ECardRequirement.GlobalParameterValue:
            currentValue += m_PlayerBoardData.PlayerDynamicValues.DiscountGlobalParameter;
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
