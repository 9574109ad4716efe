/*
 * Card action whose settings (target, tile type, resource to gain, production and Mars-only flags,
 * bonus modifier) reach a GainForTilesInPlayPlayerAction as one reference to this object, created
 * for the player.
 */
using System;
using UnityEngine;
[Serializable]
public class GainForTilesInPlayAction : TM_CardAction
{
    public bool ToSelf;
    public ECardTarget Target;
    public EGridTileType GridTileType;
    public EResourceType ResourceTypeToGain;
    public bool IsProductionResource;
    public bool IsMarsOnly;
    public float TilePlacedBonusModifier;
    public bool TilePlacedBonusModifierFoldout;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        GainForTilesInPlayPlayerAction newPA = new GainForTilesInPlayPlayerAction(aArgs.PlayerID, this);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(GainForTilesInPlayPlayerAction).Name;
    }
}
