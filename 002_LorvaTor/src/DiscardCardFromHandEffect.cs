/*
 * Card effect that creates a DiscardCardFromHandPlayerAction for the player and card with the
 * number of cards to discard and the GainedEffects list handed along.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class DiscardCardFromHandEffect : TM_CardEffect
{
    public int NumCardsToDiscard;
    public List<TM_CardEffect> GainedEffects = new List<TM_CardEffect>();

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        DiscardCardFromHandPlayerAction newPA = new DiscardCardFromHandPlayerAction(aArgs.PlayerID, aArgs.CardID, NumCardsToDiscard, GainedEffects);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(DiscardCardFromHandPlayerAction).Name;
    }
}
