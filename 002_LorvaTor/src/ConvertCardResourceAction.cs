/*
 * Card action for resources held on cards: it passes one list of AddResourceToCardAction entries
 * to spend and one to gain to a ConvertCardResourcePlayerAction bound to the player and card.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConvertCardResourceAction : TM_CardAction
{
    public List<AddResourceToCardAction> SpendingActions = new List<AddResourceToCardAction>();
    public List<AddResourceToCardAction> ResultingActions = new List<AddResourceToCardAction>();
    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {

        ConvertCardResourcePlayerAction newPA = new ConvertCardResourcePlayerAction(aArgs.PlayerID, aArgs.CardID, SpendingActions, ResultingActions);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(ConvertCardResourcePlayerAction).Name;
    }
}
