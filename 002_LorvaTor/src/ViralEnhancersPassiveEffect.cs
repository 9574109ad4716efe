/*
 * Passive effect that reacts when its owner plays a card tagged plant, animal or microbe.
 * Activation builds a plant gain and an animal add on this card, then an action choice holding
 * both. Each matching tag triggers once, so a card with two such tags triggers twice. A played
 * card that can hold resources is offered the choice, retargeted to itself; any other card gets
 * only the plant gain.
 */
using System.Collections.Generic;

public class ViralEnhancersPassiveEffect : PlayerPassiveEffect
{
	/// <summary>
	/// Static, so every instance shares it and the latest activation overwrites it.
	/// </summary>
	public static AddResourceToCardPlayerAction AddResourceToCardAction;

	IncreaseResourcePlayerAction m_IncreaseResourcePlayerAction = null;
	ActionChoicePlayerAction m_ActionChoicePlayerAction = null;
	List<ETagType> m_RequiredTags = new List<ETagType>();
	int m_CardID = -1;
	TM_CardData m_PlayedCardData = null;

	public ViralEnhancersPassiveEffect(int aPlayerID, int aCardID, TM_CardEffect aEffectData) : base(aPlayerID)
	{
		m_RequiredTags.Add(ETagType.Plant);
		m_RequiredTags.Add(ETagType.Animal);
		m_RequiredTags.Add(ETagType.Microbe);
		m_CardID = aCardID;
	}

	protected override void ActivatePassiveEffect()
	{
		m_IncreaseResourcePlayerAction = new IncreaseResourcePlayerAction(PlayerID, EResourceType.Plant, false, 1);
		AddPlayerAction(m_IncreaseResourcePlayerAction);
		AddResourceToCardAction = new AddResourceToCardPlayerAction(PlayerID, m_CardID, EResourceType.Animal, ECardResourceTarget.ThisCard, 1, 0, false);
		m_ActionChoicePlayerAction = new ActionChoicePlayerAction(PlayerID, m_CardID, new List<PlayerAction>() { AddResourceToCardAction, m_IncreaseResourcePlayerAction });
		AddPlayerAction(m_ActionChoicePlayerAction);
	}

	protected override float GetPassiveEffectCustomValue()
	{
		// Worth one plant scaled by GenLeftMultiplier.
		return m_PlayerBoardData.PlayerDynamicValues.GetResourceValueByType(EResourceType.Plant, false) * m_PlayerBoardData.PlayerDynamicValues.GenLeftMultiplier;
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

	public override List<PlayerAction> GetActivatedPlayerActions()
	{
		List<PlayerAction> result = new List<PlayerAction>(_CreatedPlayerActions.Count * TriggerCount);

		if (m_PlayedCardData.CanHoldResource)
		{
			// SetTargetCardID also switches the resource type to whatever the played card holds,
			// so the add need not be animals.
			AddResourceToCardAction.SetTargetCardID(m_PlayedCardData.CardId);
			result.Add(m_ActionChoicePlayerAction);
		}
		else
		{
			result.Add(m_IncreaseResourcePlayerAction);
		}

		return result;
	}

	private void OnCardPlayed(CardPlayedArgs aArgs)
	{
		if (PlayerID != aArgs.PlayerID)
		{
			return;
		}

		// Remembers the last played card for GetActivatedPlayerActions.
		m_PlayedCardData = aArgs.CardData;
		List<ETagType> structureTags = m_PlayedCardData.Tags;

		for (int i = 0; i < structureTags.Count; i++)
		{
			ETagType tagType = structureTags[i];

			if (m_RequiredTags.Contains(tagType))
			{
				TriggerEffect(1);
			}
		}
	}
}
