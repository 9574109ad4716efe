/*
 * Passive card effect that creates an OlympusConferencePassiveEffect bound to the player, the card
 * and this effect.
 */
using System;
using UnityEngine;

[Serializable]
public class OlympusConferenceEffect : TM_CardEffect
{
    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        OlympusConferencePassiveEffect newPA = new OlympusConferencePassiveEffect(aArgs.PlayerID, aArgs.CardID, this);
        return newPA;
    }
}
