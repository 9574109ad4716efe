/*
 * Variant of LookAtCardAction whose player action is a PeekAndGainOnTagPlayerAction built from the
 * player, card, drawn-card tag and card resource; the inherited look-at fields are not passed to
 * it.
 */
using System;
using UnityEngine;
[Serializable]
public class PeekAndGainOnTagCardAction : LookAtCardAction
{
    public ETagType DrawnCardTag;
    public EResourceType CardResourceToGain;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        return new PeekAndGainOnTagPlayerAction(aArgs.PlayerID,
                                                aArgs.CardID,
                                                DrawnCardTag,
                                                CardResourceToGain);
    }

    public override string GetPlayerActionName()
    {
        return typeof(PeekAndGainOnTagPlayerAction).Name;
    }
}
