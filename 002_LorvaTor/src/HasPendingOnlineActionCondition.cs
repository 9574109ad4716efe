/*
 * Narrows the pending-event check to events that concern this client, scanning from the game
 * state's current event index to the end of the list.
 */
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

public class HasPendingOnlineActionCondition : HasPendingEventCondition
{
    private int m_MyPlayerID;
    
    public override void Begin(IServiceProvider aServiceProvider)
    {
        base.Begin(aServiceProvider);
        m_MyPlayerID = _GameInfo.GetMyPlayerLocalId();
    }

    public override void End()
    {
        base.End();
        m_MyPlayerID = 0;
    }

    public override bool IsSatisfied()
    {
        IList<IEvent> events = _GameInfo.GameState.Base.Events;
        // If the current index is at or past the end, the loop does not run and the result is
        // false.
        for (int i = _GameInfo.GameState.CurrentEventIndex; i < events.Count; i++)
        {
            IEvent gameEvent = events[i];
            // A player change is accepted whichever player it concerns.
            if (gameEvent is PlayerChange)
            {
                return true;
            }
            
            if (gameEvent.PlayerLocalID == m_MyPlayerID)
            {
                return true;
            }
        }

        return false;
    }
}
