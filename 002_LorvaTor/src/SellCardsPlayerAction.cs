/*
 * Runs the sell-patents step, where a player discards hand cards for mega credits. The selected
 * card IDs travel in the Cards list of the action event: an AI fills it in
 * EvaluateAIValueSpecific, while a human fills it through the sell patent popup, whose static
 * OnSellEvent this action subscribes to in AskUserForInput and leaves again once cards arrive or
 * the action is disposed. HandleGameActionEvent then removes and discards those cards, credits the
 * player and animates the change unless a saved game is being reloaded.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using DG.Tweening;
using LorvaTor;
using LorvaTor.ScreenModule;
using System;
using System.Collections.Generic;
using System.Linq;

public class SellCardsPlayerAction : PlayerAction
{
    public SellCardsPlayerAction(int aPlayerID) : base(aPlayerID)
    {

    }

    /// <summary>
    /// AI players may only take this action when at least one hand card cannot meet its
    /// requirements; human players may always take it.
    /// </summary>
    protected override bool EvaluateCanPlayActionSpecific()
    {
        TM_Player player = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID);
        if (player.PlayingAgent is TM_AIAgent)
        {
            for(int i = 0; i < m_PlayerBoardData.HandCards.Count; i ++)
            {
                TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(m_PlayerBoardData.HandCards[i]);
                if (!cardData.CanFulfillRequirements())
                {
                    return true;
                }
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Fills the event's Cards with every hand card whose requirements cannot be met, so the AI
    /// sells exactly those. The value is that count times the player's value for the SellPatents
    /// project, e.g. 3 unplayable cards at a value of 2 give 6.
    /// </summary>
    public override float EvaluateAIValueSpecific()
    {
        GameActionEvent actionEvent = GetActionEvent();
        for (int i = 0; i < m_PlayerBoardData.HandCards.Count; i++)
        {
            TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(m_PlayerBoardData.HandCards[i]);
            if (!cardData.CanFulfillRequirements())
            {
                actionEvent.Cards.Add(m_PlayerBoardData.HandCards[i]);
            }
        }
        return actionEvent.Cards.Count * m_PlayerDynamicValues.GetStandardProjectValue(EStandardProject.SellPatents);
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        // Cards starts empty, so RequireInputToCompleteAction reports that input is still needed
        // until cards are chosen.
        var event1 = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.SellCards) {Cards = new List<int>()};
        return event1;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return aGameActionEvent.Cards.Count == 0;
    }

    public override void AskUserForInput(Action aCallback)
    {
        SetEndOfPlayCallback(aCallback);
        TM_HumanAgent humanAgent = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID).Agent as TM_HumanAgent;
        // Clears any earlier selection so only cards picked in this popup end up in the event.
        humanAgent.ClearSelectedCards();
        SellPatentPopupScreen sellPatentPopup = ScreenManager.Instance.GetScreen(EScreen.SellPatentPopupScreen) as SellPatentPopupScreen;
        // The handler is static, so it stays subscribed until OnCardsSelected or CustomDispose
        // removes it.
        SellPatentPopupScreen.OnSellEvent += OnCardsSelected;
    }

    protected override void CustomDispose()
    {
        SellPatentPopupScreen.OnSellEvent -= OnCardsSelected;
        base.CustomDispose();
    }

    private void OnCardsSelected(object aSender, EventArgs args)
    {
        // Unsubscribes first so a second sell event cannot write this action's event again.
        SellPatentPopupScreen.OnSellEvent -= OnCardsSelected;
        GameActionEvent actionEvent = GetActionEvent();
        TM_HumanAgent humanAgent = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID).Agent as TM_HumanAgent;
        // Copies the selected IDs into a new list so clearing the agent's selection on the next
        // line leaves the event's cards intact.
        actionEvent.Cards = new List<int>(humanAgent.SelectedCardIDs);
        humanAgent.ClearSelectedCards();
        ConsumeEndOfPlayCallback();
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);
        playerBoardData.RemoveCardsFromHand(aGameActionEvent.Cards);

        GameManager.Instance.Game.GameData.DiscardActionCards(aGameActionEvent.Cards);

        // The payout is the SellPatents price times the number of sold cards, e.g. a price of 1
        // and 3 cards give 3 mega credits.
        int amount = GameManager.Instance.DataSet.StandardProjectDataSet.GetStandardProjectDataInfoByType(EStandardProject.SellPatents).Price * aGameActionEvent.Cards.Count;
        TM_PlayerProductionResourceData resourceData = playerBoardData.ResourceBank[EResourceType.MegaCredit];
        resourceData.IncrementQuantityValue(amount);

        // On reload only the state changes are applied and the callback runs at once, with no
        // animation.
        if (GameManager.Instance.Game.GameFlow.IsReloadingGame)
        {
            if (aCallback != null)
            {
                aCallback();
            }
        }
        else
        {
            // Animates the hand shrinking by the sold count, then the mega credit gain; the
            // callback runs only after both have played.
            var sequence = GameManager.Instance.Game.HUD.PlayerTray.GetReceiveHandCardsSequence(-aGameActionEvent.Cards.Count, playerBoardData.HandCards.Count);
            sequence.Append(GameManager.Instance.Game.HUD.PlayerTray.GetResourceAnimationSequence(EResourceType.MegaCredit, false, resourceData.Quantity, amount));

            sequence.AppendCallback(() =>
            {
                if (aCallback != null)
                {
                    aCallback();
                }
            });
        }
    }
}
