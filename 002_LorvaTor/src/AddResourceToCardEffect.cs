/*
 * Effect counterpart of AddResourceToCardAction that declares its own Value and builds the same
 * AddResourceToCardPlayerAction.
 */
using System;
using UnityEngine;
[Serializable]
public class AddResourceToCardEffect : TM_CardEffect
{
    public EResourceType ResourceType;
    public ECardResourceTarget CardResourceTarget;
    public int Value;
    public int MinimumAmountNeeded;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        // The last argument is always false here, where the action version passes its
        // IsBluePlayerAction flag.
        AddResourceToCardPlayerAction addResourceToCardPA = new AddResourceToCardPlayerAction(aArgs.PlayerID, aArgs.CardID, ResourceType, CardResourceTarget, Value, MinimumAmountNeeded, false);
        return addResourceToCardPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(AddResourceToCardPlayerAction).Name;
    }
}
