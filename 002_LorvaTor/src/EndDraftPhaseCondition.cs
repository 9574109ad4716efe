/*
 * Ends the draft phase once each player has a handled draft card event selecting as many cards as
 * the configured available-cards state draws, using the base multi-turn tracking.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using UnityEngine;

public class EndDraftPhaseCondition : EndMultiTurnPhaseCondition<DraftCardEvent>
{
    [SerializeField]
    private InitAvailableCardsState m_InitAvailableCardsState;
    
    protected override bool IsEndPhaseEvent(DraftCardEvent aPhaseEvent)
    {
        // Example: with CardCountToDraw 4, an event carrying 3 selected cards is ignored and one
        // carrying 4 marks its player.
        return m_InitAvailableCardsState.CardCountToDraw == aPhaseEvent.SelectedCards.Count;
    }

    protected override void AttachListeners()
    {
        base.AttachListeners();
        HandleEventState<DraftCardEvent>.GameStateEventHandled += OnGenericEventHandled;
    }

    protected override void DetachListeners()
    {
        base.DetachListeners();
        HandleEventState<DraftCardEvent>.GameStateEventHandled -= OnGenericEventHandled;
    }
}
