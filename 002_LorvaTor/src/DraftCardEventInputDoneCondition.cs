/*
 * Adds a card-count check to the base input validation for draft card events: the event's cards
 * selected this turn must match the count the draft request state asks for.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class DraftCardEventInputDoneCondition : InputDoneCondition<DraftCardEvent>
{
    private RequestDraftCardEventState m_RequestDraftCardEventState;

    protected override void InitializeData(IServiceProvider aServiceProvider)
    {
        base.InitializeData(aServiceProvider);
        // Fetched after the base data, so both are ready before IsEventValid runs.
        m_RequestDraftCardEventState = aServiceProvider.GetState<RequestDraftCardEventState>();
    }

    protected override void CleanData()
    {
        base.CleanData();
        m_RequestDraftCardEventState = null;
    }

    public override bool IsEventValid(DraftCardEvent aInput)
    {
        // Example: if the request asks for 2 cards, an event with 1 or 3 selected cards is
        // rejected even when the base check passes.
        return base.IsEventValid(aInput)
               && m_RequestDraftCardEventState.CardCountToSelect == aInput.TurnSelectedCards.Count;
    }
}
