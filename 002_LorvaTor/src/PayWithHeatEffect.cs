/*
 * Passive card effect that registers a PayWithHeatPassiveEffect for the player, passing this
 * effect along.
 */
using System;
using UnityEngine;
[Serializable]
public class PayWithHeatEffect : TM_CardEffect
{

    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        PayWithHeatPassiveEffect newPA = new PayWithHeatPassiveEffect(aArgs.PlayerID, this);
        return newPA;
    }
}
