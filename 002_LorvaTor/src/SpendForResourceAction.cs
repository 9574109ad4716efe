/*
 * Card action that creates a ConvertResourcePlayerAction for the player and card from the cost
 * resource, its production flag, ActiveOnResourceIncrease, the inherited Value and the
 * ResultingActions list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpendForResourceAction : TM_CardAction
{
    public EResourceType CostResource;
    public bool IsProdResource;
    public bool ActiveOnResourceIncrease;
    public List<TM_CardAction> ResultingActions = new List<TM_CardAction>();

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {

        ConvertResourcePlayerAction newPA = new ConvertResourcePlayerAction(aArgs.PlayerID, aArgs.CardID, CostResource, IsProdResource, ActiveOnResourceIncrease, Value, ResultingActions);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(ConvertResourcePlayerAction).Name;
    }
}
