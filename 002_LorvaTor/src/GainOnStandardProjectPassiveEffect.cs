/*
 * Gives the owner 3 MegaCredits as a passive action each time they buy any standard project other
 * than SellPatents. Each such purchase adds one to the trigger count.
 */
using static StandardProjectPlayerAction;

public class GainOnStandardProjectPassiveEffect : PlayerPassiveEffect
{
    private int m_GainQuantity;

    public GainOnStandardProjectPassiveEffect(int aPlayerID) : base(aPlayerID)
    {

    }

    protected override void ActivatePassiveEffect()
    {
        m_GainQuantity = 3;
        AddPlayerAction(new IncreaseResourcePlayerAction(PlayerID, EResourceType.MegaCredit,false, m_GainQuantity));
    }

    public void OnStandardProjectPurchased(EStandardProject aProjectType, int aPlayerWhoPurchasedID)
    {
        if (PlayerID != aPlayerWhoPurchasedID || aProjectType == EStandardProject.SellPatents)
            return;

        TriggerEffect(1);
    }

    protected override float GetPassiveEffectCustomValue()
    {
        // m_GainQuantity is only set in ActivatePassiveEffect, so this value is 0 before
        // activation. After activation it is the project bonus weight × 3 × GenLeftMultiplier.
        return m_PlayerBoardData.PlayerDynamicValues.BonusOnStandardProject * m_GainQuantity * m_PlayerBoardData.PlayerDynamicValues.GenLeftMultiplier;
    }

    protected override void InitializeData()
    {

    }

    protected override void AttachListeners()
    {
        StandardProjectPlayerAction.OnStandardProjectPurchased += OnStandardProjectPurchased;
    }

    public override void DetachListeners()
    {
        StandardProjectPlayerAction.OnStandardProjectPurchased -= OnStandardProjectPurchased;
    }
}
