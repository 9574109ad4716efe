/*
 * Card effect that creates a ConvertHeatProductionPlayerAction for the player and card with
 * ResourceToReceive as the resource gained, and reports that player action's type name.
 */
using System;
using UnityEngine;
[Serializable]
public class ConvertResourceEffect : TM_CardEffect
{
    public EResourceType ResourceToConvert;
    public EResourceType ResourceToReceive;


    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        ConvertHeatProductionPlayerAction newPA = new ConvertHeatProductionPlayerAction(aArgs.PlayerID, aArgs.CardID, ResourceToReceive);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(ConvertHeatProductionPlayerAction).Name;
    }
}
