/*
 * Extension methods on GameActionEvent. One walks an event tree clearing the handled flag, and the
 * other reads how much of one resource an event spends.
 */
using LorvaTor;
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

public static class GameActionEventExtension
{
    public static void ResetHasPlayedAction(this GameActionEvent aActionEvent)
    {
        aActionEvent.ActionHasBeenHandled = false;

        // Sub-actions and triggered passive effects are merged into one new list, so the same
        // recursive pass resets both branches at every depth.
        List<GameActionEvent> lEvents = new List<GameActionEvent>(aActionEvent.SubActionEvents);
        lEvents.AddRange(aActionEvent.PassiveEffectsTriggered);

        foreach (GameActionEvent lSubEvent in lEvents)
        {
            ResetHasPlayedAction(lSubEvent);
        }
    }

    public static int GetResourceToSpend(this GameActionEvent aGameActionEvent, EResourceType aResourceType, bool aIsProduction = false)
    {
        ResourceInformation lResourceToSpend = ResourceHelper.GetResource(aGameActionEvent.ResourcesToSpend, aResourceType, aIsProduction);
        // A resource with no entry counts as zero spent.
        return lResourceToSpend == null ? 0 : lResourceToSpend.Quantity;
    }
}
