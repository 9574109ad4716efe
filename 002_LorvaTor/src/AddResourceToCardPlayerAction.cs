/*
 * Adds resources to a card, or removes them when the amount is negative, and lets the player or
 * the AI pick which card. The target setting decides whose cards are eligible: this card, any of
 * the player's cards, another of them, any opponent's, or any card. The playability checks confirm
 * that a matching card exists. AskUserForInput opens a player or opponent card screen, and its
 * callback fills the event's card, resource info and target player; EvaluateAIValueSpecific fills
 * the same fields from the best-valued card. HandleGameActionEvent applies the change to the
 * target board and delays the callback while a gain animation plays.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using DG.Tweening;
using Eppy;
using LorvaTor;
using Action = System.Action;
using Math = System.Math;
using System.Collections.Generic;
using UnityEngine;

public class AddResourceToCardPlayerAction: PlayerAction
{
	private ECardResourceTarget m_CardResourceTarget = ECardResourceTarget.ThisCard;
	/// <summary>
	/// Signed amount: positive adds resources, negative removes them.
	/// </summary>
	private int m_Amount = 0;
	/// <summary>
	/// A card holding fewer resources than this is skipped when checking playability.
	/// </summary>
	private int m_MinimumAmountNeeded = 1;
	/// <summary>
	/// Card carrying this action; it is the target for ThisCard and is excluded for
	/// AnotherOfYourCards.
	/// </summary>
	private int m_CardID = 0;
	/// <summary>
	/// Set when AskUserForInput skips the screen; HandleGameActionEvent then plays the gain
	/// animation.
	/// </summary>
	private bool m_InputPrevented = false;


	public AddResourceToCardPlayerAction(int aPlayerID, int aCardID, EResourceType aResourceType, ECardResourceTarget aCardResourceTarget, int aAmount, int aMinimumAmountNeeded, bool aIsBluePlayerAction = false) : 
        base(aPlayerID)
	{
        m_ResourceType = aResourceType;
		m_CardResourceTarget = aCardResourceTarget;
		m_Amount = aAmount;
		m_CardID = aCardID;
        m_MinimumAmountNeeded = aMinimumAmountNeeded;

        // A positive add is optional unless built as a blue action. Removals and zero amounts keep
        // the IsMandatory value set by the base class.
        if (m_Amount > 0 && !aIsBluePlayerAction)
		{
			IsMandatory = false;
        }
	}

	/// <summary>
	/// None means any type: the checks then match each card's own held resource.
	/// </summary>
	public EResourceType m_ResourceType { get; private set; }

	protected override bool EvaluateCanPlayActionSpecific()
	{
		if (m_CardResourceTarget == ECardResourceTarget.ThisCard || m_CardResourceTarget == ECardResourceTarget.AnyOfYourCards) 
		{
			// ThisCard checks only m_CardID; AnyOfYourCards passes -1 to accept any of the
			// player's cards.
			int targetId = m_CardResourceTarget == ECardResourceTarget.ThisCard ? m_CardID : -1;
			return CheckPlayerCardResources(PlayerID, targetId);
		}
		else if (m_CardResourceTarget == ECardResourceTarget.AnotherOfYourCards)
		{
			// AnotherOfYourCards only needs some other card of the same resource type; amounts and
			// protection are not checked here.
			foreach (KeyValuePair<int, Tuple<EResourceType, int>> cardResource in MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(PlayerID).ResourcesOnCards)
			{
				if (cardResource.Key != m_CardID && cardResource.Value.Item1 == m_ResourceType)
				{
					return true;
				}
			}
		}
		else
		{
			// Opponent and any-card targets are always playable in solo mode. Otherwise at least
			// one eligible player must own a usable card.
			if (MonoSingleton<GameManager>.Instance.Game.GameInfo.IsSoloModeGame())
			{
				return true;
			}

			List<int> allPlayers = GetPlayersByTarget();
			for (int i = 0; i < allPlayers.Count; i++)
			{
				if (CheckPlayerCardResources(allPlayers[i], -1))
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Retargets the action and takes the resource type the new card holds.
	/// ViralEnhancersPassiveEffect calls this before offering the action.
	/// </summary>
	public void SetTargetCardID(int aCardID)
	{
		m_CardID = aCardID;
		TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardID);
		m_ResourceType = cardData.HeldResource;
	}

	public void SetQuantity(int aNewQuantity)
	{
		m_Amount = aNewQuantity;
	}

	/// <summary>
	/// An add (amount zero or more) counts as enough straight away, and ThisCard returns true
	/// without reading the board. Otherwise some card must hold the target resource, and for a
	/// removal its count must reach the absolute minimum. For example, with amount -2 and minimum
	/// 2, a card holding 1 is skipped and one holding 3 passes.
	/// </summary>
	bool CheckPlayerCardResources(int aPlayerID, int aCardID = -1)
    {
        TM_PlayerBoardData boardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
		bool isResourcePresent = false;
		bool isQuantityEnough = false;

		if (m_Amount >= 0)
        {
			isQuantityEnough = true;

			if (m_CardResourceTarget == ECardResourceTarget.ThisCard)
            {
				return true;
            }
        }

		TM_ResourceData resourceData = new TM_ResourceData() { ResourceType = m_ResourceType };

		foreach (KeyValuePair<int, Tuple<EResourceType, int>> resourceOnCard in boardData.ResourcesOnCards)
		{
			// When removing from any card, the source card itself is not a candidate.
			if (m_Amount <= 0 && resourceOnCard.Key == m_CardID && m_CardResourceTarget == ECardResourceTarget.AnyCard)
			{
				continue;
			}

			if (resourceOnCard.Value.Item2 < m_MinimumAmountNeeded)
			{
				continue;
			}

			// A removal skips protected cards and, on another player's board, resources that
			// player protects from this one.
			if (m_Amount <= 0)
			{
				if (boardData.IsCardProtected(resourceOnCard.Key) || (aPlayerID != PlayerID && boardData.IsResourceProtected(resourceData, PlayerID)))
				{
					continue;
				}
			}

			TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(resourceOnCard.Key);
			TM_CardData cardTarget = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(m_CardID);
			EResourceType targetResourceType = m_ResourceType == EResourceType.None ? resourceOnCard.Value.Item1 : m_ResourceType;

			if (resourceOnCard.Value.Item1 == targetResourceType)
			{
				if (aCardID == -1 ||  resourceOnCard.Key == aCardID)
				{
					isResourcePresent = true;

					if(m_Amount < 0 && resourceOnCard.Value.Item2 >= Math.Abs(m_MinimumAmountNeeded))
					{
						isQuantityEnough = true;
					}
				}
            }
        }

        return isQuantityEnough && isResourcePresent;
    }

	public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
	{
		// Input is still needed while the event names no card, has no resource info and has target
		// player 0.
		return aGameActionEvent.Cards.Count == 0 && aGameActionEvent.ResourceInfo == null && aGameActionEvent.TargetPlayerLocalID == 0;
	}

	public void ConfigureActionEvent(int aCardID, int aTargetPlayerID)
    {
		// Targets this action's player and uses the resource the chosen card holds, with the
		// signed amount.
		TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardID);
		GameActionEvent actionEvent = GetActionEvent();
		actionEvent.ResourceInfo = new RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation((int)cardData.HeldResource, false, m_Amount);
		actionEvent.Cards = new List<int>() { aCardID };
		actionEvent.TargetPlayerLocalID = PlayerID;
	}

	public override void AskUserForInput(Action aCallback)
	{
		SetEndOfPlayCallback(aCallback);

		// For ThisCard no screen is shown in replays, while reloading, or for the tested card ID
		// when the acting player is not the current one. In those cases the event is filled at
		// once.
		if (m_CardResourceTarget == ECardResourceTarget.ThisCard && 
			(MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReplay || MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReloadingGame
				|| (PlayerID != MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayer.LocalID && m_CardID == 172)
				)
			) 
		{
			m_InputPrevented = true;
			OnConfirmAddResource(m_CardID);
		}
		else 
		{
			m_InputPrevented = false;
			switch (m_CardResourceTarget)
			{
				case ECardResourceTarget.AnotherOfYourCards:
					// The card ID goes in the third argument slot with -1 as the second, the
					// reverse of the own-card cases below.
					PlayerCardResourceScreen playerScreen = MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.PlayerCardResourceScreen) as PlayerCardResourceScreen;
					playerScreen.Initialize(PlayerID, -1, m_CardID, m_ResourceType, m_Amount, m_MinimumAmountNeeded, OnConfirmAddResource);
					break;

				case ECardResourceTarget.ThisCard:
				case ECardResourceTarget.AnyOfYourCards:
					int targetID = m_CardResourceTarget == ECardResourceTarget.ThisCard ? m_CardID : -1;
					playerScreen = MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.PlayerCardResourceScreen) as PlayerCardResourceScreen;
					playerScreen.Initialize(PlayerID, targetID, -1, m_ResourceType, m_Amount, m_MinimumAmountNeeded, OnConfirmAddResource);
					break;

				case ECardResourceTarget.AnyOpponentCard:
				case ECardResourceTarget.AnyCard:
					// Opponent and any-card targets use the opponent screen, whose callback also
					// reports the chosen player.
					List<int> allPlayers = GetPlayersByTarget();
					OpponentCardResourceScreen opponentScreen = MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.OpponentCardResourceScreen) as OpponentCardResourceScreen;
					opponentScreen.Initialize(allPlayers, m_ResourceType, m_Amount, m_MinimumAmountNeeded, OnConfirmRemoveResource);
					break;
			}
		}
	}

    /// <summary>
    /// ThisCard and own-card targets yield only this player, AnyCard yields every player including
    /// this one, and AnyOpponentCard yields all the others, in GetPlayersLocalIDs order.
    /// </summary>
    List<int> GetPlayersByTarget()
    {
		List<int> allPlayers = new List<int>();
		List<int> allPlayersIDs = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayersLocalIDs();

		switch (m_CardResourceTarget)
		{
			case ECardResourceTarget.ThisCard:
			case ECardResourceTarget.AnyOfYourCards:
			case ECardResourceTarget.AnotherOfYourCards:
				allPlayers.Add(PlayerID);
				break;

			case ECardResourceTarget.AnyCard:
				allPlayers.AddRange(allPlayersIDs);
				break;

			case ECardResourceTarget.AnyOpponentCard:

				for (int i = 0; i < allPlayersIDs.Count; i++)
				{
					if (allPlayersIDs[i] != PlayerID)
					{
						allPlayers.Add(allPlayersIDs[i]);
					}
				}
				break;
		}

        return allPlayers;
	}

    void OnConfirmAddResource(int aCardID)
    {
        ConfigureActionEvent(aCardID, PlayerID);
        ConsumeEndOfPlayCallback();
    }

    /// <summary>
    /// When aPlayerID is -1, the resource type comes from m_ResourceType instead of a card.
    /// HandleGameActionEvent later changes no board for a -1 target.
    /// </summary>
    void OnConfirmRemoveResource(int aPlayerID, int aCardID)
    {
        GameActionEvent actionEvent = GetActionEvent();

        if (aPlayerID == -1)
        {
            actionEvent.ResourceInfo = new RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation((int)m_ResourceType, false, m_Amount);
        }
        else
        {
            TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardID);
            actionEvent.ResourceInfo = new RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation((int)cardData.HeldResource, false, m_Amount);
        }

        actionEvent.Cards = new List<int> { aCardID };
        actionEvent.TargetPlayerLocalID = aPlayerID;
        ConsumeEndOfPlayCallback();
    }

    protected override float EvaluateAICostSpecific()
	{
		return 0f;
	}

	/// <summary>
	/// Scores the target card and writes its card, resource and target player into the event, so
	/// the AI needs no screen.
	/// </summary>
	public override float EvaluateAIValueSpecific()
	{
        float value = 0;
        GameActionEvent actionEvent = GetActionEvent();
        List<int> playerIDs = GetPlayersByTarget();
        int targetCardID = 0;

        switch (m_CardResourceTarget)
        {
            case ECardResourceTarget.ThisCard:
                targetCardID = m_CardID;
                Tuple<EResourceType, int> targetCardResources = new Tuple<EResourceType, int>(m_ResourceType, 0);
                if (m_PlayerBoardData.ResourcesOnCards.ContainsKey(m_CardID))
                {
                    targetCardResources = m_PlayerBoardData.ResourcesOnCards[m_CardID];
                }
                value = EvaluateCardValue(m_CardID, targetCardResources, true, m_PlayerBoardData);
                actionEvent.TargetPlayerLocalID = PlayerID;
                break;

            case ECardResourceTarget.AnyCard:
                // AnyCard prefers an opponent's card and falls back to the player's own cards when
                // no opponent card scores above float.MinValue.
                playerIDs.Remove(PlayerID);
                targetCardID = EvaluateBestCard(playerIDs, out value);
                if (targetCardID <= 0)
                {
                    targetCardID = EvaluateBestCard(new List<int>() { PlayerID }, out value);
                }
                break;

            case ECardResourceTarget.AnyOfYourCards:
            case ECardResourceTarget.AnyOpponentCard:
            case ECardResourceTarget.AnotherOfYourCards:
                targetCardID = EvaluateBestCard(playerIDs, out value);
                break;
        }

        // Card fields are written only for a real card ID. The target player was already set by
        // EvaluateBestCard or by the ThisCard branch.
        if (targetCardID > 0)
        {
			TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(targetCardID);
			EResourceType targetResourceType = cardData.HeldResource;
			actionEvent.Cards = new List<int> { targetCardID };
			actionEvent.ResourceInfo = new RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation((int)targetResourceType, false, m_Amount);
		}

		return value;
	}

    /// <summary>
    /// Scans every resource-holding card on the given boards and keeps the strictly highest score,
    /// so a tie keeps the first card found. Each new best records its owner as the event's target
    /// player. The result is card 0 and float.MinValue when every card is ruled out.
    /// </summary>
    int EvaluateBestCard(List<int> playerIDs, out float value)
    {
		int bestCardID = 0;
		float bestValue = float.MinValue;

		for (int i = 0; i < playerIDs.Count; i++)
		{
			TM_PlayerBoardData boardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(playerIDs[i]);

			foreach (KeyValuePair<int, Tuple<EResourceType, int>> card in boardData.ResourcesOnCards)
			{
				int cardID = card.Key;

                if (cardID == m_CardID && m_CardResourceTarget == ECardResourceTarget.AnotherOfYourCards)
                {
					continue;
                }

                float tempValue = EvaluateCardValue(cardID, card.Value, playerIDs[i] == PlayerID, boardData);

				if (bestValue < tempValue)
				{
					bestValue = tempValue;
					bestCardID = cardID;
					GameActionEvent actionEvent = GetActionEvent();
					actionEvent.TargetPlayerLocalID = playerIDs[i];
				}
			}
		}

		value = bestValue;

		return bestCardID;
	}

	/// <summary>
	/// Returns float.MinValue when the card can't take this action: wrong resource, removal from an
	/// empty or protected card, the source card itself for AnyCard, or a resource its owner
	/// protects.
	/// </summary>
	float EvaluateCardValue(int aCardID, Tuple<EResourceType, int> aCardResources, bool aPlayerCard, TM_PlayerBoardData aPlayerBoardData)
    {
		TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardID);
		EResourceType targetResourceType = m_ResourceType == EResourceType.None ? aCardResources.Item1 : m_ResourceType;
		TM_ResourceData resourceData = new TM_ResourceData() { ResourceType = targetResourceType };

		bool removeResource = m_Amount < 0;

		if (aCardResources.Item1 != targetResourceType || (removeResource && aCardResources.Item2 == 0) ||
			(m_CardResourceTarget == ECardResourceTarget.AnyCard && aPlayerCard && m_CardID == aCardID) ||
			(removeResource && aPlayerBoardData.IsCardProtected(cardData.CardId)) ||
			(removeResource && !aPlayerCard && aPlayerBoardData.IsResourceProtected(resourceData, PlayerID)))
		{
			return float.MinValue;
		}

		// A removal counts only what the card holds, so amount -3 on a card holding 2 counts 2.
		int relativeAmount = m_Amount;
		if (removeResource && aCardResources.Item2 < Math.Abs(m_Amount))
		{
			relativeAmount = aCardResources.Item2;
		}
		
		float vpValue = 0f;
		// A card that scores VP by resource adds one VP's worth. When taking from your own card,
		// the per-resource VP of the source card minus that of the target card is weighed first,
		// and a result of zero or less is returned as it is.
		if (cardData.VictoryPointEffect != null && cardData.VictoryPointEffect.VPEffect == ECardVPEffect.ByCardResource
			&& cardData.HeldResource == targetResourceType)
        {
			TM_CardData baseCardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(m_CardID);
			if (aPlayerCard && removeResource)
            {
				var baseVp = baseCardData.VictoryPointEffect;
				var baseValue = baseVp != null ? baseVp.Value / baseVp.CardResourceAmount : 0;
				var dataVp = cardData.VictoryPointEffect;
				var dataValue = dataVp != null ? dataVp.Value / dataVp.CardResourceAmount : 0;
				var diff = (baseValue - dataValue) * m_PlayerDynamicValues.VictoryPointValue;
				if (diff <= 0)
				{
					return diff;
				}
			}

			vpValue = m_PlayerDynamicValues.VictoryPointValue;
		}

		float value = 0f;
		// An add scores amount times resource value, plus the VP worth on the player's own cards.
		// A removal scores the held-limited amount times resource value plus VP, with half a
		// resource value extra on opponent cards. For example, removing 2 from an opponent's card
		// with resource value 4 and no VP gives 2 × (4 + 2) = 12.
		if (m_Amount > 0)
        {
			value += m_Amount * m_PlayerDynamicValues.GetResourceValueByType(targetResourceType, false);

			if (aPlayerCard)
			{
				value += vpValue;
			}
		}
		else
        {
			float opponentResourceBonus = aPlayerCard ? 0 : m_PlayerDynamicValues.GetResourceValueByType(targetResourceType, false) / 2;
			value += Math.Abs(relativeAmount * (m_PlayerDynamicValues.GetResourceValueByType(targetResourceType, false) + opponentResourceBonus + vpValue));
		}

		return value;
	}

	public override GameActionEvent CreateActionEventSpecific()
	{
		GameActionEvent actionEvent = new GameActionEvent(PlayerID, MonoSingleton<GameManager>.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.AddResourceToCard);

		return actionEvent;
	}

	public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
	{
		// Reads Cards[0], so the event must name a card.
		int cardID = aGameActionEvent.Cards[0];
		RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation resourceInformation = aGameActionEvent.ResourceInfo;
		int targetPlayerID = aGameActionEvent.TargetPlayerLocalID;

		// A -1 target leaves every board unchanged; only the callback runs.
		if (targetPlayerID != -1)
		{
			TM_PlayerBoardData boardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(targetPlayerID);
			boardData.AddResourceToCard(cardID, (EResourceType)resourceInformation.ResourceType, resourceInformation.Quantity);
		}

		if (aCallback != null)
		{
			float waitBeforeCallback = 0f;

			if (!MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReloadingGame)
			{
				// Outside reloads, the gain animation plays when input was skipped, during a
				// replay, or when another player's card is targeted. The callback then waits for
				// the particle delay plus the display time.
				if (m_InputPrevented || (targetPlayerID != -1 && targetPlayerID != MonoSingleton<GameManager>.Instance.Game.GameInfo.GetMyPlayer().LocalID) ||
				MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReplay)
				{
					MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.Initialize(targetPlayerID);
					MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.AnimateGainCardResource((EResourceType)resourceInformation.ResourceType, resourceInformation.Quantity);
					waitBeforeCallback = MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.ResourceParticleSystemDelay + MonoSingleton<GameManager>.Instance.DataSet.HUDAnimationDataSet.TimeResourceWonShown;
				}
			}

			// After any wait, the tray is reset to the local player before the callback runs.
			DOTween.Sequence().AppendInterval(waitBeforeCallback).AppendCallback(() =>
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.Initialize(MonoSingleton<GameManager>.Instance.Game.GameInfo.GetMyPlayerLocalId());
				aCallback();
			});
		}
	}
}
