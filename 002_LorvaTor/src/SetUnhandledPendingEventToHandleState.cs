/*
 * Picks the next pending event that the event history does not record as Handled, skipping and
 * consuming handled events along the way.
 */
using LorvaTor.StateMachine;
using UnityEngine;
using UnityEngine.UI;
using IEvent = RentaBex.PlayReal.Plugin.Domain.GameState.IEvent;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor;

public class SetUnhandledPendingEventToHandleState : SetPendingEventToHandleState
{
    //============================================================
    // INTERNAL MECANISM
    //============================================================
    //------------------------------------------------------------
    public SetUnhandledPendingEventToHandleState() { }

    //------------------------------------------------------------
    protected override IEvent GetPendingEventToHandle(GameState aGameState, TM_EventHistory aEventHistory)
    {
        IEvent nextEvent = null;
        int eventWaitingCount = aGameState.GetWaitingEventCount();
        bool hasBeenHandled = false;

        // Each pass takes one event through the base, which advances the event index; the loop
        // ends at the first unhandled event or at null. Example: with pending E1 (handled) then
        // E2, E1 is skipped, E2 is returned, and the index advances by two.
        do
        {
            nextEvent = base.GetPendingEventToHandle(aGameState, aEventHistory);

            if (nextEvent == null)
            {
                break;
            }
            else
            {
                hasBeenHandled = aEventHistory.HasEventWithStatus(nextEvent, TM_EventHistory.EStatus.Handled);
            }
        }
        while(hasBeenHandled);

        return nextEvent;
    }
}
