/*
 * Passive card effect that creates a ProtectFromStealingPassiveEffect for the player and card,
 * passing itself so the ProtectOnCard flag and the Resources list go with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ProtectFromStealingEffect : TM_CardEffect
{
    public bool ProtectOnCard;
    public List<TM_ResourceData> Resources = new List<TM_ResourceData>();

    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        ProtectFromStealingPassiveEffect newPA = new ProtectFromStealingPassiveEffect(aArgs.PlayerID, aArgs.CardID, this);
        return newPA;
    }
}
