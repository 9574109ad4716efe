/*
 * Card action that turns its configured list of alternative actions into an
 * ActionChoicePlayerAction for the playing card, and reports that same type's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ActionChoiceAction : TM_CardAction
{
    public List<TM_CardAction> ChoiceActions = new List<TM_CardAction>();

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        ActionChoicePlayerAction newPA = new ActionChoicePlayerAction(aArgs.PlayerID, aArgs.CardID, ChoiceActions);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(ActionChoicePlayerAction).Name;
    }

}
