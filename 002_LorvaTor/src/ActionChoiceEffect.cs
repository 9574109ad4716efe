/*
 * Effect counterpart of ActionChoiceAction: it wraps its list of alternative effects in an
 * ActionChoicePlayerAction tied to the player and card, and reports that type's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ActionChoiceEffect : TM_CardEffect
{
    public List<TM_CardEffect> ChoiceEffects = new List<TM_CardEffect>();

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        ActionChoicePlayerAction newPA = new ActionChoicePlayerAction(aArgs.PlayerID, aArgs.CardID, ChoiceEffects);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(ActionChoicePlayerAction).Name;
    }
}
