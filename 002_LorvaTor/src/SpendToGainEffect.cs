/*
 * Card effect that builds a SpendToGainPlayerAction for the acting player and card. It hands the
 * action its spending-effects list and resulting-effects list as they are.
 */
using LorvaTor;
using System.Collections.Generic;
using UnityEngine;

public class SpendToGainEffect : TM_CardEffect
{
    public List<TM_CardEffect> SpendingEffects = new List<TM_CardEffect>();

    public List<TM_CardEffect> ResultingEffects = new List<TM_CardEffect>();

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        var action = new SpendToGainPlayerAction(aArgs.PlayerID, aArgs.CardID, SpendingEffects, ResultingEffects);

        return action;
    }

    public override string GetPlayerActionName()
    {
        return typeof(SpendToGainPlayerAction).Name;
    }
}
