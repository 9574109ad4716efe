/*
 * Card action that creates a ConvertAnyResourcePlayerAction for the player and card with the
 * resource type to give up and the one to receive.
 */
using System;
using UnityEngine;
[Serializable]
public class ConvertResourceAction : TM_CardAction
{
    public EResourceType ResourceToConvert;
    public EResourceType ResourceToReceive;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        ConvertAnyResourcePlayerAction newPA = new ConvertAnyResourcePlayerAction(aArgs.PlayerID, aArgs.CardID, ResourceToConvert, ResourceToReceive);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(ConvertAnyResourcePlayerAction).Name;
    }
}
