/*
 * Card action that creates an IncreaseTerraformingRatingPlayerAction for the player, using the
 * Value inherited from TM_CardAction as the amount, and names that type.
 */
using System;
using UnityEngine;
[Serializable]
public class IncreaseTerraformingRatingAction : TM_CardAction
{
    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        IncreaseTerraformingRatingPlayerAction newPA = new IncreaseTerraformingRatingPlayerAction(aArgs.PlayerID, Value);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(IncreaseTerraformingRatingPlayerAction).Name;
    }
}
