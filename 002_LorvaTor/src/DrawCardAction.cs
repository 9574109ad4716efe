/*
 * Card action that creates a DrawCardPlayerAction for the player, using the inherited Value as the
 * count argument.
 */
using System;
using UnityEngine;
[Serializable]
public class DrawCardAction : TM_CardAction
{
    public bool StealFromPlayer;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        DrawCardPlayerAction newPA = new DrawCardPlayerAction(aArgs.PlayerID, Value);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(DrawCardPlayerAction).Name;
    }
}
