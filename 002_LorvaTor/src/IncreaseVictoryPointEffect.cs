/*
 * Victory point data for a card: VPEffect picks how points are counted, and the UI widgets and
 * HandleDynamicValueModifier read the tile, tag or resource fields that match it.
 * CreatePlayerAction passes only Value to an IncreaseVictoryPointPlayerAction.
 */
using System;
using UnityEngine;
[Serializable]
public class IncreaseVictoryPointEffect : TM_CardEffect
{
    public ECardVPEffect VPEffect;
    public int Value;
    public ECardTarget VPEffectTarget;
    public EGridTileType TileType;
    public int TileAmount;
    public ETagType TagType;
    public int TagAmount;
    public int CardResourceAmount;
    public EResourceType ResourceType;
    public float DynamicBonusMultiplier;
    public bool DynamicBonusMultiplierFoldout;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        IncreaseVictoryPointPlayerAction newPA = new IncreaseVictoryPointPlayerAction(aArgs.PlayerID, Value);

        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(IncreaseVictoryPointPlayerAction).Name;
    }

    /// <summary>
    /// Looks up the player's board through the GameManager singleton, so a game must be running,
    /// then adds DynamicBonusMultiplier to the bonus for the matching tag, tile type or resource.
    /// </summary>
    public void HandleDynamicValueModifier(int aPlayerID)
    {
        AIPlayerDynamicValues aiPlayerDynamicValues = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID).PlayerDynamicValues;

        switch (VPEffect)
        {
            case ECardVPEffect.ByTag:
                aiPlayerDynamicValues.IncrementTagBonusValue(TagType, DynamicBonusMultiplier);
                break;
            case ECardVPEffect.ByTileType:
                aiPlayerDynamicValues.IncrementTilePlacementBonusByTileType(TileType, DynamicBonusMultiplier);
                break;
            // Both resource-based kinds raise the same resource value; any other kind leaves the
            // dynamic values untouched.
            case ECardVPEffect.ByCardResource:
            case ECardVPEffect.MustHaveAtLeastXResourcesOnCard:
                aiPlayerDynamicValues.IncrementResourceValue(ResourceType, false, DynamicBonusMultiplier);
                break;
            default:
                break;
        }
    }
}
