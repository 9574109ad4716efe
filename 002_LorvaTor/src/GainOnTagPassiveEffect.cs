/*
 * Rewards a player when a card carrying all the required tags is played, either by the owner or,
 * if the target is Everyone, by anyone. The required tags are a bit mask that is turned into a tag
 * list. How many copies of those tags the played card has decides how many times the effect
 * triggers. The gained effects become player actions at activation, and at higher AI levels the
 * tag bonuses also raise the player's tag weights.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LorvaTor;
using static CardPlayerAction;

public class GainOnTagPassiveEffect : PlayerPassiveEffect
{
    private GainOnTagEffect m_EffectData;
    private int m_CardID;

    public GainOnTagPassiveEffect(int aPlayerID, int aCardID, TM_CardEffect aEffectData) : base(aPlayerID)
    {
        m_EffectData = aEffectData as GainOnTagEffect;
        m_CardID = aCardID;
    }

    protected override void ActivatePassiveEffect()
    {
        PlayerActionCreationArgs lPlayerActionCreationArgs = new PlayerActionCreationArgs()
        {
            PlayerID = PlayerID,
            CardID = m_CardID
        };

        //create player actions normally.
        for (int i = 0; i < m_EffectData.GainedEffects.Count; i++)
        {
            TM_CardEffect lNextGainedCardEffect = m_EffectData.GainedEffects[i];
            PlayerAction lNextPlayerAction = lNextGainedCardEffect.CreatePlayerAction(lPlayerActionCreationArgs);
            AddPlayerAction(lNextPlayerAction);
        }

        // At AI level 2 or higher, the tag bonuses are also recorded in the player's dynamic
        // values.
        if ((int)MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID).AIAgent.AILevel >= 2)
        {
            foreach (GainOnTagEffect.TagBonus lTagBonus in m_EffectData.TagBonuses)
            {
                m_PlayerBoardData.PlayerDynamicValues.IncrementTagBonusValue(lTagBonus.TagType, lTagBonus.BonusValue);
            }
        }
    }

    protected override float GetPassiveEffectCustomValue()
    {
        float lCustomValue = 0f;
        // This sums, over the IncreaseResource gains, the resource weight times the amount; other
        // gained effect types add nothing.
        float lRewardedResourceRatio = 0f;

        for (int lIndex = 0; lIndex < m_EffectData.GainedEffects.Count;lIndex++)
        {
            switch (m_EffectData.GainedEffects[lIndex].EffectType)
            {
                case ECardEffect.IncreaseResource:
                    IncreaseResourceEffect lIncreaseResourceEffect = m_EffectData.GainedEffects[lIndex] as IncreaseResourceEffect;
                    lRewardedResourceRatio += m_PlayerBoardData.PlayerDynamicValues.GetResourceValueByType(lIncreaseResourceEffect.ResourceType, false) * lIncreaseResourceEffect.Value;
                    break;
            }
        }

        System.Collections.IList lTagTypes = Enum.GetValues(typeof(ETagType));
        for(int i = 0; i < lTagTypes.Count; i++)
        {
            ETagType lTagType = (ETagType)lTagTypes[i];
            if (BitMaskHelper.HasOffsetFlag(m_EffectData.RequiredTags, lTagType))
            {
                // Each required tag adds its discount weight × the reward sum × GenLeftMultiplier,
                // so two required tags count the reward twice, each with its own weight.
                lCustomValue += m_PlayerBoardData.PlayerDynamicValues.GetResourceDiscountValueByTagType(lTagType,false) * lRewardedResourceRatio * m_PlayerBoardData.PlayerDynamicValues.GenLeftMultiplier;
            }
        }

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

    private void OnCardPlayed(CardPlayedArgs aArgs)
    {
        // The owner check is skipped when the effect targets Everyone.
        if (PlayerID != aArgs.PlayerID && !m_EffectData.Target.Equals(ECardTarget.Everyone))
            return;

        List<ETagType> lRequiredTags = GetRequiredTags();
        List<ETagType> lPlayedCardTags = aArgs.CardData.Tags;
        // The count starts at the card's number of tags, which is also the trigger count when no
        // tags are required.
        int lMaxCardPlayoutCount = lPlayedCardTags.Count;

        for (int lRequiredTagCount = 0; lRequiredTagCount < lRequiredTags.Count; lRequiredTagCount++)
        {
            ETagType requiredTag = lRequiredTags[lRequiredTagCount];
            int lRequiredTagCountInCardTags = lPlayedCardTags.Count(cardTag => cardTag == requiredTag);
            if (lRequiredTagCountInCardTags < 0)
                return;

            // Keeps the fewest copies of any required tag: with Science and Plant required, a card
            // tagged Science, Science, Plant gives min(2, 1) = 1 trigger.
            lMaxCardPlayoutCount = Math.Min(lMaxCardPlayoutCount, lRequiredTagCountInCardTags);
        }

        // If a required tag is missing, the count is 0 and TriggerEffect ignores it.
        TriggerEffect(lMaxCardPlayoutCount);
    }

    private List<ETagType> GetRequiredTags()
    {
        List<ETagType> lRequiredTags = new List<ETagType>();
        // Checks every ETagType value against the RequiredTags mask through
        // BitMaskHelper.HasOffsetFlag.
        System.Collections.IList lTagTypes = Enum.GetValues(typeof(ETagType));
        for (int i = 0; i < lTagTypes.Count; i++)
        {
            ETagType lTagType = (ETagType)lTagTypes[i];
            if (BitMaskHelper.HasOffsetFlag(m_EffectData.RequiredTags, lTagType))
            {
                lRequiredTags.Add(lTagType);
            }
        }

        return lRequiredTags;
    }
}
