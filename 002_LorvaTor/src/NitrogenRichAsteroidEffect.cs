/*
 * Card effect that creates a NitrogenRichAsteroidPlayerAction from the player ID alone and reports
 * that player action's type name.
 */
using System;
using UnityEngine;
[Serializable]
public class NitrogenRichAsteroidEffect : TM_CardEffect
{
    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        NitrogenRichAsteroidPlayerAction newPA = new NitrogenRichAsteroidPlayerAction(aArgs.PlayerID);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(NitrogenRichAsteroidPlayerAction).Name;
    }
}
