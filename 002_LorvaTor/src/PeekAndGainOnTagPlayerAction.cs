/*
 * Draws and selects cards through the DrawAndSelectCardsPlayerAction base, then grants this card
 * one resource for each drawn card that carries a given tag. The grant is an optional
 * AddResourceToCardPlayerAction child. Its quantity is recomputed from m_CardsToDraw whenever
 * cards are selected or the AI values the action. Its sub-event is dropped from the parent event
 * when no drawn card matches. Outside a reload, handling ends by showing the card from the event
 * to opponents and replays before completing.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using LorvaTor.Localization;
using System;
using System.Linq;
using UnityEngine;

public class PeekAndGainOnTagPlayerAction : DrawAndSelectCardsPlayerAction
{
    private ETagType m_TagType;

    private AddResourceToCardPlayerAction m_AddCardResourcePlayerAction;

    public PeekAndGainOnTagPlayerAction(int aPlayerID, int aCardID, ETagType aGainOnTagType, EResourceType aResourceToGain) 
        : base(aPlayerID, aCardID, 1, 0, true, false)
    {
        m_TagType = aGainOnTagType;
        // Created with quantity 1; UpdateChildAction later overwrites this with the tag count.
        m_AddCardResourcePlayerAction = new AddResourceToCardPlayerAction(aPlayerID, aCardID, aResourceToGain, ECardResourceTarget.ThisCard, 1, 0);
        // Not mandatory, since the grant can be zero.
        m_AddCardResourcePlayerAction.IsMandatory = false;
        AddChildAction(m_AddCardResourcePlayerAction);
    }

    protected override void OnCardsSelected()
    {     
        // The child is updated before the base runs, so its quantity reflects the cards just
        // selected.
        UpdateChildAction();
        base.OnCardsSelected();
    }

    private void UpdateChildAction()
    {
        TM_CardDataSet lCardDataSet = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet;
        // Counts drawn cards whose data lists m_TagType; with 3 drawn cards of which 2 carry the
        // tag, the child's quantity becomes 2.
        int lCompatibleTagNumber = m_CardsToDraw.Count(drawnCard =>
        {
            TM_CardData lCardData = lCardDataSet.GetCardById(drawnCard);
            return lCardData.Tags.Contains(m_TagType);
        });

        m_AddCardResourcePlayerAction.SetQuantity(lCompatibleTagNumber);
        if(lCompatibleTagNumber == 0)
        {
            GameActionEvent lActionEvent = GetActionEvent();
            GameActionEvent lChildActionEvent = m_AddCardResourcePlayerAction.GetActionEvent();
            // Removes every sub-event with the child's GameActionID, so no zero-quantity grant
            // stays in the event.
            lActionEvent.SubActionEvents.RemoveAll(_ => _.GameActionID == lChildActionEvent.GameActionID);
        }
    }

    public override float EvaluateAIValueSpecific()
    {
        float lValue = base.EvaluateAIValueSpecific();
        // Runs after the base value is computed, so it updates the child but does not change the
        // returned value.
        UpdateChildAction();
        return lValue;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        TM_Game lGame = MonoSingleton<GameManager>.Instance.Game;
        Action lCallbackAnimationEnd;
        if (!lGame.GameFlow.IsReloadingGame)
        {
            // The card ID is read before the base runs and captured in the closure for the
            // animation.
            int lCardToDiscardID = aGameActionEvent.Cards[0];
            lCallbackAnimationEnd = delegate { Animate(aCallback, lCardToDiscardID); };
        }
        else
        {
            lCallbackAnimationEnd = aCallback;
        }
        // The base receives the wrapped callback, so Animate runs when the base invokes its
        // callback.
        base.HandleGameActionEvent(aGameActionEvent, lCallbackAnimationEnd);
    }


    private void Animate(Action aCallback, int aCardID)
    {
        TM_CardData lCardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardID);
        TM_Player lPlayer = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID);
        // Only an opponent's action or a replay shows the card; the local player's own action just
        // completes.
        if (lPlayer.IsOpponent() || MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReplay)
        {
            if (lCardData != null)
            {
                string lLocalizeName = LocalizationInterface.GetLocalizedText("Board/discarded");
                ShowOpponentCardInitInfo lShowOpponentCardInit = new ShowOpponentCardInitInfo(PlayerID, lCardData.CardId, false, lLocalizeName, aCallback);
                MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.ShowOpponentCardScreen, string.Empty, lShowOpponentCardInit);
                // Returns here because aCallback was handed to the screen's init info; invoking it
                // below as well would complete twice.
                return;
            }
        }

        if (aCallback != null)
        {
            aCallback.Invoke();
        }
    }
}
