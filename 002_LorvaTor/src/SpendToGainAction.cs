/*
 * Card action that pairs a list of spending actions with a list of resulting actions and hands
 * both to a SpendToGainPlayerAction for the player and card.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpendToGainAction : TM_CardAction
{
    public List<TM_CardAction> SpendingActions = new List<TM_CardAction>();
    public List<TM_CardAction> ResultingActions = new List<TM_CardAction>();

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        SpendToGainPlayerAction newPA = new SpendToGainPlayerAction(aArgs.PlayerID, aArgs.CardID, SpendingActions, ResultingActions);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(SpendToGainPlayerAction).Name;
    }
}
