/*
 * Tracks a card that stores Science resources, and each Science tag the owner plays triggers the
 * effect. Each trigger either adds one Science to the card or, if the card already holds some,
 * removes one and draws a card. Both outcomes are built at activation and registered with the
 * player's action bank, and the getters choose between them from the card's current resource
 * count. For several pending triggers the count is simulated step by step, so the two outcomes
 * alternate.
 */
using System.Collections.Generic;
using Eppy;
using LorvaTor;

public class OlympusConferencePassiveEffect : PlayerPassiveEffect
{
    private int m_CardID;

    private ETagType m_RequiredTag;

    private AddResourceToCardPlayerAction m_FirstEffectAction;
    private List<PlayerAction> m_SecondEffectPlayerActions;

    public OlympusConferencePassiveEffect(int aPlayerID, int aCardID, TM_CardEffect aEffectData) : base(aPlayerID)
    {
        m_CardID = aCardID;
        m_RequiredTag = ETagType.Science;
    }

    protected override void ActivatePassiveEffect()
    {
        // At AI level 2 or higher, 1 is also added to the Science tag bonus weight.
        if ((int)MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID).AIAgent.AILevel >= 2)
        {
            m_PlayerBoardData.PlayerDynamicValues.IncrementTagBonusValue(m_RequiredTag, 1);
        }
        CreateFirstEffectPlayerAction();
        CreateSecondEffectPlayerActions();
    }

    public override List<PlayerAction> GetActivatedPlayerActions()
    {
        Tuple<EResourceType, int> lCardResource = null;
        // A card with no entry in ResourcesOnCards is treated like one that holds no resources.
        if(m_PlayerBoardData.ResourcesOnCards.ContainsKey(m_CardID))
        {
            lCardResource = m_PlayerBoardData.ResourcesOnCards[m_CardID];
        }

        return GetActivatedPlayerActions(lCardResource);
    }

    private List<PlayerAction> GetActivatedPlayerActions(Tuple<EResourceType,int> aCardResources)
    {
        // Any resource on the card selects the remove-and-draw pair; none, or a missing entry,
        // selects the single add action.
        if (null != aCardResources && aCardResources.Item2 > 0)
            return m_SecondEffectPlayerActions;

        return new List<PlayerAction> { m_FirstEffectAction };
    }

    public override List<PlayerAction> GetActivatedPlayerActionsForMultipleTriggers()
    {
        List<PlayerAction> lActivatedPlayerActionsForMultipleTriggers = new List<PlayerAction>(m_SecondEffectPlayerActions.Count * TriggerCount);

        // Only Item2 is read later, so the resource type just fills the tuple, and this separate
        // tuple lets the count change without touching the board data.
        Tuple<EResourceType, int> lCardResources = new Tuple<EResourceType, int>(EResourceType.Science, 0);
        if (m_PlayerBoardData.ResourcesOnCards.ContainsKey(m_CardID))
        {
            lCardResources.Item2 = m_PlayerBoardData.ResourcesOnCards[m_CardID].Item2;
        }

        for (int i = 0; i < TriggerCount; i++)
        {
            List<PlayerAction> lNextPlayerActions = GetActivatedPlayerActions(lCardResources);
            lActivatedPlayerActionsForMultipleTriggers.AddRange(lNextPlayerActions);

            // Each simulated trigger moves the count the way that outcome would: starting at 0
            // with TriggerCount 3 gives add, then remove and draw, then add.
            if(lCardResources.Item2 > 0)
                lCardResources.Item2--;
            else
                lCardResources.Item2++;
        }

        return lActivatedPlayerActionsForMultipleTriggers;
    }

    private void OnCardPlayed(CardPlayedArgs aArgs)
    {
        if (PlayerID != aArgs.PlayerID)
            return;

        List<ETagType> lPlayedCardTags = aArgs.CardData.Tags;
        for (int i = 0; i < lPlayedCardTags.Count; i++)
        {
            ETagType lNextPlayedTag = lPlayedCardTags[i];
            // A card with two Science tags triggers the effect twice.
            if (m_RequiredTag.Equals(lNextPlayedTag))
                TriggerEffect();
        }
    }

    protected override float GetPassiveEffectCustomValue()
    {
        float lCustomValue = 0f;

        // Scored as one Science discount weight × GenLeftMultiplier, on top of the AI cost of all
        // three created actions.
        lCustomValue += m_PlayerBoardData.PlayerDynamicValues.GetResourceDiscountValueByTagType(m_RequiredTag, false) * m_PlayerBoardData.PlayerDynamicValues.GenLeftMultiplier;

        return lCustomValue;
    }

    protected override void InitializeData()
    {

    }

    protected override void AttachListeners()
    {
        CardPlayerAction.OnCardPlayed += OnCardPlayed;
    }

    public override void DetachListeners()
    {
        CardPlayerAction.OnCardPlayed -= OnCardPlayed;
    }

    private void CreateFirstEffectPlayerAction()
    {
        m_FirstEffectAction = new AddResourceToCardPlayerAction(PlayerID, m_CardID, EResourceType.Science, ECardResourceTarget.ThisCard, 1, 0, false);
        AddPlayerAction(m_FirstEffectAction);
    }

    private void CreateSecondEffectPlayerActions()
    {
        AddResourceToCardPlayerAction lRemoveScienceFromCardAction = new AddResourceToCardPlayerAction(PlayerID, m_CardID, EResourceType.Science, ECardResourceTarget.ThisCard, -1, 0, false);
        AddPlayerAction(lRemoveScienceFromCardAction);
        DrawCardPlayerAction lDrawCardAction = new DrawCardPlayerAction(PlayerID, 1);
        AddPlayerAction(lDrawCardAction);

        m_SecondEffectPlayerActions = new List<PlayerAction>(2) { lRemoveScienceFromCardAction, lDrawCardAction };
    }
}
