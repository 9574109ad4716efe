/// <summary>
/// Lets the player pay with heat by setting CanPayWithHeat in InitializeData, so it applies at
/// Initialize; it creates no actions and scores 0.
/// </summary>
public class PayWithHeatPassiveEffect : PlayerPassiveEffect
{
    private ConvertResourceEffect m_EffectData;

    public PayWithHeatPassiveEffect(int aPlayerID, TM_CardEffect aEffectData) : base(aPlayerID)
    {

    }

    protected override float GetPassiveEffectCustomValue()
    {
        return 0f;
    }

    protected override void InitializeData()
    {
        m_PlayerBoardData.PassiveValues.CanPayWithHeat = true;
    }

    protected override void AttachListeners()
    {

    }

    public override void DetachListeners()
    {

    }
}
