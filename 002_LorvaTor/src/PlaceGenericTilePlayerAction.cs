/*
 * Only forwards the player ID and AddTileAction to PlaceTilePlayerAction, adding no behavior of
 * its own.
 */
using RentaBex.PlayReal.Game.Domain.GameState;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;

public class PlaceGenericTilePlayerAction : PlaceTilePlayerAction
{
    public PlaceGenericTilePlayerAction(int aPlayerID, AddTileAction aAddTileAction)
        :base(aPlayerID, aAddTileAction)
    {
       
    }
}
