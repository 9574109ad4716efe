/*
 * Card action that places a tile on the grid. CreatePlayerAction picks a dedicated player action
 * class for ocean, greenery, city, mining area and flooding tiles and falls back to a generic one
 * for any other tile type, and GetPlayerActionName mirrors that choice so the reported name
 * matches the created object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AddTileAction : TM_CardAction
{
    public EGridTileType TileType;
    public bool IsFixedLocation;
    public List<EGridTileLocationName> FixedTileLocations;
    public ETilePlacementRules TilePlacementRules;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        PlayerAction result;

        switch (TileType)
        {
            case EGridTileType.Ocean:
                // Each player action receives this whole card action rather than single fields, so
                // the fixed-location and placement-rule settings travel with it.
                result = new PlaceOceanTilePlayerAction(aArgs.PlayerID, this);
                break;
            case EGridTileType.Greenery:
                result = new PlaceGreeneryTilePlayerAction(aArgs.PlayerID, this);
                break;
            case EGridTileType.City:
                result = new PlaceCityTilePlayerAction(aArgs.PlayerID, this);
                break;
            case EGridTileType.MiningArea:
                result = new PlaceMiningAreaTilePlayerAction(aArgs.PlayerID, this);
                break;
            case EGridTileType.Flooding:
                result = new PlaceFloodingTilePlayerAction(aArgs.PlayerID, this);
                break;
            // Any tile type without its own case, including values added to EGridTileType later,
            // gets the generic placement action.
            default:
                result = new PlaceGenericTilePlayerAction(aArgs.PlayerID, this);
                break;
        }

        return result;
    }

    public override string GetPlayerActionName()
    {
        Type result;
            // Keep this switch in step with the one in CreatePlayerAction: a tile type added to
            // one but not the other would report the generic name for a specialized action.
            switch (TileType)
            {
                
            case EGridTileType.Ocean:
                result = typeof(PlaceOceanTilePlayerAction);
                break;
            case EGridTileType.Greenery:
                result = typeof(PlaceGreeneryTilePlayerAction);
                break;
            case EGridTileType.City:
                result = typeof(PlaceCityTilePlayerAction);
                 break;
            case EGridTileType.MiningArea:
                result = typeof(PlaceMiningAreaTilePlayerAction);
                break;
            case EGridTileType.Flooding:
                result = typeof(PlaceFloodingTilePlayerAction);
                break;
            default:
                result = typeof(PlaceGenericTilePlayerAction);
                break;
        }
        return result.Name;
    }
}
