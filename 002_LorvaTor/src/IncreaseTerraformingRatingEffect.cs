/*
 * Effect counterpart of IncreaseTerraformingRatingAction that keeps its own Value and builds the
 * same IncreaseTerraformingRatingPlayerAction for the player.
 */
using System;
using UnityEngine;
[Serializable]
public class IncreaseTerraformingRatingEffect : TM_CardEffect
{
    public int Value;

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
