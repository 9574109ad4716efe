/*
 * Card effect that creates a DrawAndSelectCardsPlayerAction for the player and card from a draw
 * count and a keep count, and reports that type's name.
 */
using System;
using UnityEngine;
[Serializable]
public class DrawAndSelectCardsEffect : TM_CardEffect
{
    public int NumCardsToDraw;
    public int NumCardsToKeep;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        DrawAndSelectCardsPlayerAction newPA = new DrawAndSelectCardsPlayerAction(aArgs.PlayerID,aArgs.CardID, NumCardsToDraw, NumCardsToKeep);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(DrawAndSelectCardsPlayerAction).Name;
    }
}
