/*
 * Drives the board view. It builds an ID-to-tile map from child tile components matched against
 * board data. It applies an optional custom setup to both the view and the data, and tints the
 * planet as global parameters advance. Initialize is a coroutine that yields after each registered
 * tile, so Grid fills over several frames. Highlighting and redraw lookups should wait until it
 * finishes. Initialize subscribes to the ocean, temperature and oxygen change events, and
 * OnDestroy removes those handlers if initialization completed.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HexagonalBoard : MonoBehaviour
{
    [Header("Board Material")]
    public MeshRenderer PlanetMeshRenderer;

    [Header("Board Tile")]
    public Transform HexagonalBoardTileContainer;

    [Header("Player Markers")]
    public GameObject PlayerMarkerPrefab;

    [Header("Tooltips")]
    public Transform MobileTooltipIndicator;
    public Transform MobileTooltipCanvas;

    /// <summary>
    /// Holds only tiles whose ID was found in the board data during Initialize.
    /// </summary>
    public Dictionary<int, HexagonalBoardTile> Grid { get; private set; }
    private bool m_IsInitialized = false;
    private Sequence PlanetTween;

    public IEnumerator Initialize(TM_GameBoardData aBoardData)
    {
        LorvaTor.LoggerModule.Logger.Log("Creating Board", ELogType.DataInitialization);
        //  Grid
        this.Grid = new Dictionary<int, HexagonalBoardTile>();
        HexagonalBoardTile[] tileArray = HexagonalBoardTileContainer.GetComponentsInChildren<HexagonalBoardTile>();
        for (int i = 0; i < tileArray.Length; i++)
        {
            HexagonalBoardTile hexTile = tileArray[i];
            // Tiles with no matching slot data are skipped without a yield. They are never
            // initialized or added to Grid, so looking up their IDs later throws.
            TM_GridSlotTileData slotData = aBoardData.GetGridElementByID(hexTile.BoardTileID);
            if (slotData == null)
            {
                continue;
            }
            hexTile.Initialize(slotData.GridPosition, slotData);
            // Dictionary.Add throws if two child tiles share a BoardTileID.
            this.Grid.Add(hexTile.BoardTileID, tileArray[i]);
            yield return null;
        }
        // Runs only after the loop, because the custom setup walks Grid to find its tiles.
        InitializeCustomSetup(GameManager.Instance.Game.GameInfo.CustomSetupData);
        LorvaTor.LoggerModule.Logger.Log("Finished creating board", ELogType.DataInitialization);
        // subscribe to events
        TM_GameData gameData = GameManager.Instance.Game.GameData;
        gameData.OceanLevel.OnGlobalParameterChanged += OnGlobalParameterChangedHandler;
        gameData.TemperatureLevel.OnGlobalParameterChanged += OnGlobalParameterChangedHandler;
        gameData.OxygenLevel.OnGlobalParameterChanged += OnGlobalParameterChangedHandler;
        // Set only after all three subscriptions, so OnDestroy unsubscribes only when they exist.
        // The handler is then called once to match the overlay to the current parameters.
        m_IsInitialized = true;
        // initial state
        OnGlobalParameterChangedHandler();
    }

    public void OnDestroy()
    {
        if (m_IsInitialized)
        {
            // At teardown GameManager or its Game may already be gone, and touching them would
            // fail.
            if (GameManager.IsInstantiated && GameManager.Instance.Game != null)
            {
                GameManager.Instance.Game.GameData.OceanLevel.OnGlobalParameterChanged -= OnGlobalParameterChangedHandler;
                GameManager.Instance.Game.GameData.TemperatureLevel.OnGlobalParameterChanged -= OnGlobalParameterChangedHandler;
                GameManager.Instance.Game.GameData.OxygenLevel.OnGlobalParameterChanged -= OnGlobalParameterChangedHandler;
            }
        }
        m_IsInitialized = false;
    }

    #region Board Tile Management

    /// <summary>
    /// Resets only the tiles whose slot has no placed tile. Tiles that hold a placement keep
    /// whatever they currently show.
    /// </summary>
    public void RedrawBoardBasedOnGameData()
    {
        TM_GameBoardData gameBoardData = GameManager.Instance.Game.GameData.BoardData;
        foreach (KeyValuePair<int, HexagonalBoardTile> aTileID in Grid)
        {
            HexagonalBoardTile boardTile = aTileID.Value;
            TM_GridSlotTileData gridSlot = gameBoardData.GetGridElementByID(boardTile.BoardTileID);
            if (gridSlot.PlacedTile == null)
            {
                boardTile.ResetTile();
            }
        }
    }

    #endregion

    #region Planet Color

    /// <summary>
    /// Kill(false) stops a running tween without jumping to its end value. The new tween starts
    /// from the shader's current value, so quick successive changes blend instead of restarting.
    /// </summary>
    private void OnGlobalParameterChangedHandler()
    {
        if (PlanetTween != null)
        {
            PlanetTween.Kill(false);
        }
        float startFillAmount = PlanetMeshRenderer.material.GetFloat("_GrassOverlay");
        // Eases "_GrassOverlay" over 1 second to half the global completion percentage. For
        // example, a completion of 0.6 gives a target of 0.3.
        PlanetTween = DOTween.Sequence().Append(DOTween.To((float a) => { PlanetMeshRenderer.material.SetFloat("_GrassOverlay", a); }, startFillAmount, (.5f) * GameManager.Instance.Game.GameData.GetGlobalParameterCompletionPercentage(), 1f));
    }
    #endregion

    #region Custom setup
    /// <summary>
    /// A null setup leaves the board unchanged. Player-owned tiles are applied first and ocean
    /// tiles second, so a tile ID in both lists gets the ocean setup last.
    /// </summary>
    private void InitializeCustomSetup(TM_CustomSetupData aSetupData)
    {
        if (aSetupData == null)
        {
            return;
        }

        List<int> playerLocalIdList = GameManager.Instance.Game.GameInfo.GetPlayersLocalIDs();

        playerLocalIdList.ForEach(playerLocalID =>
        {
            SetupCustomGridTiles(aSetupData, playerLocalID);
        });

        SetupCustomPlacedOceanTiles(aSetupData);
    }

    private void SetupCustomGridTiles(TM_CustomSetupData aSetupData, int aPlayerLocalID)
    {
        TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerLocalID);
        PlayerColorDefinition playerColor = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition(playerBoardData.PlayerColor);

        // CustomPlayers is indexed by local ID minus 1, so local ID 1 reads entry 0. IDs must be
        // 1-based and within the list, or this throws.
        TM_CustomPlayer playerData = aSetupData.CustomPlayers[aPlayerLocalID - 1];

        foreach (KeyValuePair<int, HexagonalBoardTile> kvp in this.Grid)
        {
            HexagonalBoardTile boardTile = kvp.Value;

            for (int i = 0; i < playerData.OwnedTiles.Count; i++)
            {
                // The first matching owned entry wins because of the break. The view gets the tile
                // type in the player's main color with its bonuses cleared, and the data slot
                // found by grid position gets a tile owned by that player.
                if (kvp.Key == playerData.OwnedTiles[i].TileID)
                {
                    boardTile.SetAsTileType(playerData.OwnedTiles[i].GridTileType, playerColor.MainColor);
                    boardTile.ClearPlacementBonuses();
                    TM_GridSlotTileData gridSlotTileData = GameManager.Instance.Game.GameData.BoardData.GridData.GetElementAtGridPosition(boardTile.Position);
                    gridSlotTileData.PlaceTile(new TM_GridTileData(playerData.OwnedTiles[i].GridTileType, aPlayerLocalID));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each listed tile becomes an ocean in the view and in the data, with no owner passed to the
    /// tile data. Only the first matching entry per tile is applied.
    /// </summary>
    private void SetupCustomPlacedOceanTiles(TM_CustomSetupData aSetupData)
    {
        foreach (KeyValuePair<int, HexagonalBoardTile> kvp in this.Grid)
        {
            HexagonalBoardTile boardTile = kvp.Value;
            for (int j = 0; j < aSetupData.PlacedTiles.Count; j++)
            {
                if (kvp.Key == aSetupData.PlacedTiles[j].TileID)
                {
                    boardTile.SetAsOceanTile();
                    boardTile.ClearPlacementBonuses();
                    TM_GridSlotTileData gridSlotTileData = GameManager.Instance.Game.GameData.BoardData.GridData.GetElementAtGridPosition(boardTile.Position);
                    gridSlotTileData.PlaceTile(new TM_GridTileData(EGridTileType.Ocean));
                    break;
                }
            }
        }
    }

    #endregion

    #region Highlighting

    /// <summary>
    /// Each highlight call goes through GetTileByID, so an ID outside Grid throws.
    /// </summary>
    public void HighlightTile(int aBoardTileID)
    {
        GetTileByID(aBoardTileID).HighlightTile();
    }

    public void HighlightTile(int aBoardTileID, Color aHighlightColor1, Color aHighlightColor2)
    {
        GetTileByID(aBoardTileID).HighlightTile(aHighlightColor1, aHighlightColor2);
    }

    public void UnhighlightTile(int aBoardTileID)
    {
        GetTileByID(aBoardTileID).UnhighlightTile();
    }

    public void UnhighlightAllTiles()
    {
        // The null check skips entries whose Unity object was destroyed, since those compare equal
        // to null.
        foreach (var tile in Grid.Values)
        {
            if (tile != null)
            {
                tile.UnhighlightTile();
            }
        }
    }
    #endregion

    #region Board Getters

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for an ID that was not registered during
    /// Initialize.
    /// </summary>
    public HexagonalBoardTile GetTileByID(int aBoardTileID)
    {
        string errText = string.Format("There is no Grid Tile element of ID: {0}", aBoardTileID);
        return Grid[aBoardTileID];
    }

    private bool IsBoardTileIDValid(int aBoardTileID)
    {
        return Grid.ContainsKey(aBoardTileID);
    }
    #endregion

    /// <summary>
    /// Maps a grid coordinate to a local position with y left at 0, and rows running toward
    /// negative z. With size 1, spacing 0.1 and coordinate (3, 1, 2), z is −(2 × 0.9) = −1.8 and x
    /// is (3 − 1) × 0.55 = 1.1.
    /// </summary>
    private static Vector3 CalculateBoardTilePosition(Vector3 aTilePosition, float aTileSize, float aTileSpacing)
    {
        float tileHorizontalOffset = aTileSize / 2f;
        float tileVerticalOffset = aTileSize * 0.8f;

        Vector3 centerPosition = Vector3.zero;

        centerPosition.z = -(aTilePosition.z * (tileVerticalOffset + aTileSpacing));
        centerPosition.x = (aTilePosition.x - aTilePosition.y) * (tileHorizontalOffset + aTileSpacing / 2f);
        return centerPosition;
    }
}
