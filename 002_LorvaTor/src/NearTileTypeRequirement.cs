/*
 * Passes when the board reports at least one available slot near tiles of TileType, with Value
 * passed as the third argument of the lookup. CanFulfillRequirement always reports true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorvaTor;

[Serializable]
public class NearTileTypeRequirement : TM_CardRequirement
{
    public EGridTileType TileType;
    public bool          OnlyFromPlayer;

    public override bool IsValid()
    {
        var game = MonoSingleton<GameManager>.Instance.Game;
        // Stays 0 unless OnlyFromPlayer is set; then the current local player id is passed
        // instead.
        int fromPlayerId = 0;
        if (OnlyFromPlayer) {
            fromPlayerId = game.GameInfo.CurrentPlayerLocalId;
        }

        List<TM_GridSlotTileData> tileSpacesNearOceanTile = game.GameData.BoardData.GetAvailableSlotsNear(fromPlayerId, TileType, Value);
        return tileSpacesNearOceanTile.Any();
    }

    public override bool CanFulfillRequirement()
    {
        return true;
    }
}
