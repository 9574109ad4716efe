/*
 * Walks trees of game action events depth first. The action runs on each event before its
 * sub-actions, and the sub-actions come before its triggered passive effects. The IEvent overload
 * skips entries that are not GameActionEvent, together with anything beneath them.
 */
using System.Collections.Generic;
using System.Linq;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

public static class IEventHelper
{
    public static void ForEachGameActionEventRecursive(IEnumerable<IEvent> aEvents, System.Action<GameActionEvent> aAction)
    {
        for (int lIndex = 0; lIndex < aEvents.Count(); lIndex++)
        {
            var lEvent = aEvents.ElementAt(lIndex) as GameActionEvent;
            if (lEvent == null)
            {
                continue;
            }

            aAction(lEvent);
            // All sub-actions are visited in full before any passive effect of the same event.
            ForEachGameActionEventRecursive(lEvent.SubActionEvents, aAction);
            ForEachGameActionEventRecursive(lEvent.PassiveEffectsTriggered, aAction);
        }
    }

    public static void ForEachGameActionEventRecursive(IEnumerable<GameActionEvent> aEvents, System.Action<GameActionEvent> aAction)
    {
        for (int lIndex = 0; lIndex < aEvents.Count(); lIndex++)
        {
            var lEvent = aEvents.ElementAt(lIndex);

            aAction(lEvent);
            ForEachGameActionEventRecursive(lEvent.SubActionEvents, aAction);
            ForEachGameActionEventRecursive(lEvent.PassiveEffectsTriggered, aAction);
        }
    }
}
