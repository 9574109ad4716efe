using System.Linq;


using LorvaTor;
using LorvaTor.StateMachine;

using UnityEngine;

// A TM_InitializationPhase phase handling the solo game beginning.
public class SoloInitializationPhase : InitializationPhase
{
    protected override void BeginState( IServiceProvider aServiceProvider )
    {
        base.BeginState( aServiceProvider );

        PlaceSoloTiles();

        // The solo player gets one action after the opening tiles are placed.
        GameManager.Instance.Game.GameInfo.CurrentPlayer.NbActionsLeft = 1;
    }

    /// <summary>
    /// Places two city tiles, each with a greenery on an adjacent free land slot. The synchronized
    /// random generator is used so every client picks the same slots.
    /// </summary>
    private void PlaceSoloTiles()
    {
        TM_Game game = GameManager.Instance.Game;

        TM_GameBoardData gameBoardData = game.GameData.BoardData;

        System.Random soloInitRNG = game.GetRandomGeneratorService().SynchronizedRandom;

        for( int i = 0; i < 2; i++ )
        {
            TM_GridSlotTileData randomCitySlot = null;
            TM_GridSlotTileData randomAdjacentLand = null;

            // We make sure that we drop random amount of greenery and cities next to eachother until it works
            // This loop should never be endless, because there HAS to be a valid position

            var availableCitySlots = gameBoardData.GetAvailableCitySlots();
            // Retries until a city slot with at least one free adjacent land slot is found. It
            // never ends if no such slot exists, and an empty availableCitySlots throws.
            while( randomCitySlot == null && randomAdjacentLand == null )
            {
                int index = soloInitRNG.Next( 0, availableCitySlots.Count );
                randomCitySlot = availableCitySlots[index];

                // Get the adjacent land slots and randomly select one to insert the greenery
                var adjacentLandSlots = BoardDataUtils.GetLandSlots( gameBoardData.GetAvailableTilesInRange( randomCitySlot.TileID, -1, 1, false ) ).ToList();
                if( !adjacentLandSlots.Any() )
                {
                    randomCitySlot = null;
                    randomAdjacentLand = null;
                }

                else
                {
                    index = soloInitRNG.Next( 0, adjacentLandSlots.Count );
                    randomAdjacentLand = adjacentLandSlots[index];
                }
            }

            // Board updates

            // City
            PlaceTile( EGridTileType.City, randomCitySlot );

            // Greenery
            PlaceTile( EGridTileType.Greenery,  randomAdjacentLand );
        }
    }

    /// <summary>
    /// Updates both the board view and the slot data. Tile types other than City and Greenery are
    /// ignored.
    /// </summary>
    private void PlaceTile( EGridTileType aTileType, TM_GridSlotTileData aTileData )
    {
        HexagonalBoardTile hexagonalTile = GameManager.Instance.Game.Board.GetTileByID( aTileData.TileID );

        // Automated Placement
        switch( aTileType )
        {
        case EGridTileType.Greenery:
            hexagonalTile.SetAsTileType( EGridTileType.Greenery, Color.clear );
            aTileData.PlaceTile( new TM_GridTileData( EGridTileType.Greenery ) );
            break;

        case EGridTileType.City:
            hexagonalTile.SetAsTileType( EGridTileType.City, Color.clear );
            aTileData.PlaceTile( new TM_GridTileData( EGridTileType.City ) );
            break;

        default:
            break;
        }
    }
}
