/*
 * Card action that creates a DrawAndSelectCardsPlayerAction for the player and card from Value,
 * MaxPurchaseQuantity and two flags.
 */
using System;
using UnityEngine;
[Serializable]
public class LookAtCardAction : TM_CardAction
{
    public int MaxPurchaseQuantity;
    public bool CanTakeCard;
    public bool IsFree;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        // Value takes the slot that DrawAndSelectCardsEffect fills with its draw count, and
        // MaxPurchaseQuantity the slot of its keep count.
        return new DrawAndSelectCardsPlayerAction(aArgs.PlayerID,
                                                  aArgs.CardID,
                                                  Value,
                                                  MaxPurchaseQuantity,
                                                  IsFree,
                                                  CanTakeCard);
    }

    public override string GetPlayerActionName()
    {
        return typeof(DrawAndSelectCardsPlayerAction).Name;
    }
}
