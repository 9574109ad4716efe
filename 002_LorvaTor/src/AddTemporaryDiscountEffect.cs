/*
 * Card effect that creates an AddTemporaryDiscountPlayerAction for the player with the chosen
 * discount type and amount, and reports that player action's type name.
 */
using System;
using UnityEngine;
[Serializable]
public class AddTemporaryDiscountEffect : TM_CardEffect
{
    public ETemporaryDiscountType DiscountType;
    public int Value;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        AddTemporaryDiscountPlayerAction newPA = new AddTemporaryDiscountPlayerAction(aArgs.PlayerID, DiscountType, Value);

        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(AddTemporaryDiscountPlayerAction).Name;
    }
}
