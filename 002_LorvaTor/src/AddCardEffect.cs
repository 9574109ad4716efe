/*
 * Card effect that creates a DrawCardPlayerAction for the player with Quantity as the count, and
 * names that player action type.
 */
using System;
using UnityEngine;

[Serializable]
public class AddCardEffect : TM_CardEffect
{
    public bool StealFromPlayer;
    public int Quantity;
    public bool IsFree;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        DrawCardPlayerAction newPA = new DrawCardPlayerAction(aArgs.PlayerID, Quantity);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(DrawCardPlayerAction).Name;
    }
}
