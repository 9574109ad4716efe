/*
 * Card action that adds resources to a card by building an AddResourceToCardPlayerAction from its
 * fields.
 */
using System;
using UnityEngine;
[Serializable]
public class AddResourceToCardAction : TM_CardAction
{
    public EResourceType ResourceType;
    public ECardResourceTarget CardResourceTarget;
    public int MinimumAmountNeeded;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        // Value and IsBluePlayerAction come from the TM_CardAction base, while the effect
        // counterpart passes false for the last argument.
        AddResourceToCardPlayerAction addResourceToCardPA = new AddResourceToCardPlayerAction(aArgs.PlayerID, aArgs.CardID, ResourceType, CardResourceTarget, Value, MinimumAmountNeeded, IsBluePlayerAction);
        return addResourceToCardPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(AddResourceToCardPlayerAction).Name;
    }
}
