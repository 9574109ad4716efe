/*
 * Computes the victory points one card effect is worth to a player, by the effect's VPEffect kind.
 * It reads live board, card and player data from the current game through GameManager, so the
 * result changes as the game goes on. Ratios use integer division and truncate. An effect kind not
 * listed in the switch is worth 0.
 */
using System.Collections.Generic;
using System.Linq;

public static class VictoryPointCalculator
{
    public static int CalculateVictoryPoints(int aPlayerID, int aCardId, IncreaseVictoryPointEffect aVictoryPointEffect)
    {
        int calculatedPoints = 0;
        TM_GameBoardData boardData = GameManager.Instance.Game.GameData.BoardData;

        IncreaseVictoryPointEffect victoryPointEffect = aVictoryPointEffect;
        TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardId);

        switch (victoryPointEffect.VPEffect)
        {
            case ECardVPEffect.Static:
                calculatedPoints = victoryPointEffect.Value;
                break;
            case ECardVPEffect.ByTag:
                // Truncates, and Value is not applied. For example, 5 matching tags with TagAmount
                // 2 give 5 / 2 = 2 points.
                calculatedPoints = PlayerActionQuantityCalculator.CalculateQuantityByPlayerTag(
                                                                                               victoryPointEffect
                                                                                                   .VPEffectTarget,
                                                                                               victoryPointEffect
                                                                                                   .TagType,
                                                                                               aPlayerID) /
                                   victoryPointEffect.TagAmount;
                break;

            case ECardVPEffect.ByTileType:
                // Same truncating ratio as tags, over tiles counted on the board, with the final
                // argument passed as false.
                calculatedPoints = PlayerActionQuantityCalculator.CalculateQuantityByTilesOnBoard(
                                                                                                  victoryPointEffect
                                                                                                      .VPEffectTarget,
                                                                                                  victoryPointEffect
                                                                                                      .TileType,
                                                                                                  aPlayerID,
                                                                                                  false) /
                                   victoryPointEffect.TileAmount;
                break;
            case ECardVPEffect.ByCardResource:
                // Division happens before multiplication. For example, 7 resources,
                // CardResourceAmount 3 and Value 2 give 7 / 3 = 2, then 2 * 2 = 4.
                calculatedPoints = PlayerActionQuantityCalculator.CalculateQuantityByCardResource(
                                                                                                  victoryPointEffect
                                                                                                      .VPEffectTarget,
                                                                                                  cardData.CardId,
                                                                                                  cardData.HeldResource,
                                                                                                  aPlayerID) /
                                   victoryPointEffect.CardResourceAmount * victoryPointEffect.Value;
                break;
            case ECardVPEffect.MustHaveAtLeastXResourcesOnCard:
                TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
                // All or nothing: the full Value when the card's Item2 reaches CardResourceAmount,
                // otherwise 0.
                calculatedPoints =
                    playerBoardData.ResourcesOnCards[cardData.CardId].Item2 >=
                    victoryPointEffect.CardResourceAmount
                        ? victoryPointEffect.Value
                        : 0;
                break;
            case ECardVPEffect.ByCapital:
                // Counts the result of GetAdjacentPlacedTiles for every placed Capital tile on the
                // board with water tile types; aPlayerID plays no part here.
                List<TM_GridSlotTileData> capitalTiles = boardData.GetPlacedTiles(EGridTileType.Capital);
                var adjacentTilesToPlacedCapitals =
                    capitalTiles.GetAdjacentPlacedTiles(GridTileTypeHelper.WaterTileTypes);
                calculatedPoints = adjacentTilesToPlacedCapitals.Count();
                break;
            case ECardVPEffect.ByCommercialDistrict:
                // Like ByCapital, but counts results for placed commercial district tiles with
                // city tile types.
                List<TM_GridSlotTileData> commercialDistrictTiles =
                    boardData.GetPlacedTiles(EGridTileType.CommercialDistrict);
                var adjacentTilesToPlacedCommercialDistricts =
                    commercialDistrictTiles.GetAdjacentPlacedTiles(GridTileTypeHelper.CityTileTypes);
                calculatedPoints = adjacentTilesToPlacedCommercialDistricts.Count();
                break;
        }

        return calculatedPoints;
    }
}
