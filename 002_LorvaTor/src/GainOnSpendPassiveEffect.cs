/*
 * Rewards a player whenever they buy a standard project or play a card whose base price is at
 * least the effect's SpendAmount. Both events go through IsPassiveTriggered, which checks the
 * buyer and the cost before adding one trigger. The resource gains themselves are built once, at
 * activation, as IncreaseResourcePlayerAction instances.
 */
using LorvaTor;
using static StandardProjectPlayerAction;
using static CardPlayerAction;

public class GainOnSpendPassiveEffect : PlayerPassiveEffect
{
    private GainOnSpendEffect m_EffectData;

    public GainOnSpendPassiveEffect(int aPlayerID, TM_CardEffect aEffectData) : base(aPlayerID)
    {
        m_EffectData = aEffectData as GainOnSpendEffect;
    }

    protected override void ActivatePassiveEffect()
    {
        int lIndex = 0;

        // Only IncreaseResource entries become actions; other gained effect types are skipped.
        for (; lIndex < m_EffectData.GainedEffects.Count; lIndex++)
        {
            TM_CardEffect lNextGainedEffect = m_EffectData.GainedEffects[lIndex];
            switch (lNextGainedEffect.EffectType)
            {
                case ECardEffect.IncreaseResource:
                    IncreaseResourceEffect lNextIncreaseEffect = lNextGainedEffect as IncreaseResourceEffect;
                    AddPlayerAction(new IncreaseResourcePlayerAction(PlayerID, lNextIncreaseEffect.ResourceType, lNextIncreaseEffect.IsResourceProduction, lNextIncreaseEffect.Value));
                    break;
            }
        }
    }

    public void OnStandardProjectPurchased(EStandardProject aProjectType, int aPlayerWhoPurchasedID)
    {
        // The price from the standard project data set is used, not the amount actually paid.
        int projectBasePrice = MonoSingleton<GameManager>.Instance.DataSet.StandardProjectDataSet.GetStandardProjectDataInfoByType(aProjectType).Price;

        if (IsPassiveTriggered(aPlayerWhoPurchasedID, projectBasePrice))
            TriggerEffect();
    }

    public void OnCardPlayed(CardPlayedArgs aArgs)
    {
        int lPlayedCardBaseCost = ActionCostEvaluator.GetCardBaseCost(aArgs.CardData.CardId);
        if (IsPassiveTriggered(aArgs.PlayerID, lPlayedCardBaseCost))
            TriggerEffect();
    }

    private bool IsPassiveTriggered(int aPlayerID, int aCost)
    {
        // A cost equal to SpendAmount counts: with SpendAmount 20, a cost of 20 triggers and 19
        // does not.
        return aPlayerID == PlayerID && !(aCost < m_EffectData.SpendAmount);
    }

    protected override float GetPassiveEffectCustomValue()
    {
        // The effect is worth only the AI cost of its created actions.
        return 0f;
    }

    protected override void InitializeData()
    {

    }

    protected override void AttachListeners()
    {
        StandardProjectPlayerAction.OnStandardProjectPurchased += OnStandardProjectPurchased;
        CardPlayerAction.OnCardPlayed += OnCardPlayed;
    }

    public override void DetachListeners()
    {
        StandardProjectPlayerAction.OnStandardProjectPurchased -= OnStandardProjectPurchased;
        CardPlayerAction.OnCardPlayed -= OnCardPlayed;
    }
}
