/*
 * Card action that raises a resource or its production, and can also be refilled from an existing
 * increase player action.
 */
using System;
using UnityEngine;

[Serializable]
public class IncreaseResourceAction : TM_CardAction
{
    public bool DoNotCreatePlayerAction;
    public EResourceType ResourceType;
    public bool IsResourceProduction;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        // When set, no player action is made and callers receive null.
        if (DoNotCreatePlayerAction)
        {
            return null;
        }
        IncreaseResourcePlayerAction newPA = new IncreaseResourcePlayerAction(aArgs.PlayerID, ResourceType, IsResourceProduction, Value);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(IncreaseResourcePlayerAction).Name;
    }

    /// <summary>
    /// Overwrites this object's fields in place, so every holder of this instance sees the player
    /// action's resource type, quantity and production flag.
    /// </summary>
    public void CopyFromPlayerAction(BaseIncreaseResourcePlayerAction aPlayerAction)
    {
        ResourceType = aPlayerAction.ResourceType;
        Value = aPlayerAction.Quantity;
        IsResourceProduction = aPlayerAction.IsProdResource;
    }
}
