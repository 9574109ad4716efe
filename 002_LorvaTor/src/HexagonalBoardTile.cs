/*
 * Controls the look of one hex cell on the board. Its hex material comes from the parent
 * VisualTileController, a tile-type prefab is spawned under the VisualTilePlacement transform, and
 * up to two placement-bonus icons and one player marker hang off anchors or the tile itself. Awake
 * caches the controller and the placement transform, and Initialize must follow, because it caches
 * the child MeshRenderer and the baseline colors that ResetTile and the highlight methods use.
 * SetAsTileType and SetAsOceanTile swap the material and the spawned prefab and remove the bonus
 * icons, while ResetTile returns the cell to DefaultMaterialType with nothing spawned.
 */
using System;
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.Audio;

using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;
using DG.Tweening;


[RequireComponent(typeof(VisualTilePlacement))]
public class HexagonalBoardTile : MonoBehaviour
{
    #region Public Methods

    public void Awake()
    {
        m_PlacementBonusTiles = new List<PlacementBonusTile>();

        // Requires the tile to be a direct child of the object holding VisualTileController.
        m_VisualTileController = transform.parent.GetComponent<VisualTileController>();
        // GetComponentInChildren checks this object first, and RequireComponent puts a
        // VisualTilePlacement here, so this resolves to the tile's own component.
        m_VisualTilePlacement = transform.GetComponentInChildren<VisualTilePlacement>();
    }

    public void Initialize(Vector3 aGridPosition, TM_GridSlotTileData gridSlotTileData)
    {
        Position = aGridPosition;
        BoardTileID = gridSlotTileData.TileID;
        // For Position (2,-1,-1) and TileID 7, the name becomes "HexTile [2,-1,-1] - ID - 7".
        this.name = "HexTile [" + this.Position.x + "," + this.Position.y + "," + this.Position.z + "] - ID - " + BoardTileID;

        m_ChildMeshRenderer = GetComponentInChildren<MeshRenderer>();

        string str = string.Format("No mesh renderer was found in this tile ({0}) children !", this.name);

        // Reading materials gives this renderer its own material instances, so later color changes
        // touch only this tile. These two colors are the baseline that HighlightTile() and
        // UnhighlightTile restore.
        m_MatColor1 = m_ChildMeshRenderer.materials[0].GetColor("_Color1");
        m_MatColor2 = m_ChildMeshRenderer.materials[0].GetColor("_Color2");

        GridLocationName = gridSlotTileData.LocationName;

        InitializePlacementBonuses(gridSlotTileData.PlacementBonuses);
      
        // Runs last because it needs m_ChildMeshRenderer and the baseline colors set above.
        ResetTile();
    }

    public void InitializePlacementBonuses(List<EBonusType> aPlacementBonuses)
    {
        m_PlacementBonusTiles.Clear();

        // Zero bonuses spawn nothing. One bonus uses the centred anchor, two use the paired
        // anchors, and three or more only log an error.
        if (aPlacementBonuses.Count == 1)
        {
            CreatePlacementBonus(aPlacementBonuses[0], PlacementBonusAnchorSolo.transform);
        }
        else if (aPlacementBonuses.Count == 2)
        {
            CreatePlacementBonus(aPlacementBonuses[0], PlacementBonusAnchorDuo1.transform);
            CreatePlacementBonus(aPlacementBonuses[1], PlacementBonusAnchorDuo2.transform);
        }
        else if (aPlacementBonuses.Count > 2)
        {
            Debug.LogError("[HexagonalBoardTile] - The number of placement bonuses is " + aPlacementBonuses.Count + ". There should be only 1 or 2 bonuses per tile.");
        }
    }

    private void CreatePlacementBonus(EBonusType aBonusType, Transform aPlacementBonusAnchor)
    {
        // The prefab must carry a PlacementBonusTile component on its root, otherwise the
        // Initialize call on the next lines has no component to call.
        GameObject bonusTileGameObject = (GameObject)Instantiate(PlacementBonusTilePrefab, aPlacementBonusAnchor);
        PlacementBonusTile placementBonusTile = bonusTileGameObject.GetComponent<PlacementBonusTile>();
        placementBonusTile.Initialize(aBonusType);
        m_PlacementBonusTiles.Add(placementBonusTile);
    }

    public void ClearPlacementBonuses()
    {
        // Destroys each icon's GameObject, then empties the list so no destroyed entries remain.
        for (int i = m_PlacementBonusTiles.Count - 1; i >= 0; i--)
        {
            Destroy(m_PlacementBonusTiles[i].gameObject);
        }

        m_PlacementBonusTiles.Clear();
    }

    void SetMaterialByGridTileType(EGridTileType aGridTileType)
    {
        // The controller both picks the material and starts a vertex-color fade on the planet mesh
        // at this tile's world position. The material goes on this object's own renderer, not on
        // the child renderer used for highlights.
        GetComponent<MeshRenderer>().material = m_VisualTileController.ChangeTileType(transform.position, aGridTileType);
    }

    void SetMaterialPlayerColor(Color aOwnerColor)
    {
        // The player color is kept in _Color2 of this object's own material.
        GetComponent<MeshRenderer>().material.SetColor("_Color2", aOwnerColor);
    }

    public void SetAsOceanTile()
    {
        SetMaterialByGridTileType(EGridTileType.Ocean);
        SpawnGridTilePrefab(EGridTileType.Ocean);
        ClearPlacementBonuses();
    }

    public void SetAsTileType(EGridTileType aGridTileType, Color aPlayerColor, int aPlayerID = -1)
    {
        // Any tooltip on the tile is disabled once the cell becomes a placed tile.
        TooltipTrigger possibleTooltip = GetComponent<TooltipTrigger>();

        if (possibleTooltip != null)
        {
            possibleTooltip.DisableTooltip(null);
        }
        
        // A reserved tile keeps its current hex material; only the player color and the spawned
        // reserved prefab change.
        if (aGridTileType != EGridTileType.ReservedForPlayer)
        {
            SetMaterialByGridTileType(aGridTileType);
        }
        
        SetMaterialPlayerColor(aPlayerColor);
        
        if (aPlayerColor == Color.clear)
        {
            m_ChildMeshRenderer.materials[0].SetFloat("_Alpha", 0);
        }

        SpawnGridTilePrefab(aGridTileType, aPlayerID);
        ClearPlacementBonuses();
    }

    public void ResetTile()
    {
        // Order matters at the end. RemoveSpawnedObject clears m_GridTileObject first, so
        // UnhighlightTile sees no spawned object and restores the baseline colors and default
        // alpha.
        SetMaterialByGridTileType(DefaultMaterialType);
        SetMaterialPlayerColor(Color.white);
        RemovePlayerMarker();
        RemoveSpawnedObject();
        UnhighlightTile();
    }

    private void SpawnGridTilePrefab(EGridTileType aGridTileType, int aPlayerID = -1)
    {
        GameObject playerColoredTile = m_VisualTileController.GetGridTilePrefab(aGridTileType);

        // Types without a prefab, such as Normal, leave any existing spawned object in place.
        if (playerColoredTile != null)
        {
            RemoveSpawnedObject();
            
            m_GridTileObject = Instantiate(playerColoredTile, m_VisualTilePlacement.transform);

            // Sound plays only during live play: not while a saved game is being rebuilt, and not
            // before the game flow has started.
            if (!MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReloadingGame
                && MonoSingleton<GameManager>.Instance.Game.GameFlow.IsStarted)
            {
              PlayTilePlacementSound(aGridTileType);  
            }

            //Handling reserved tiles custom
            if (aPlayerID != -1 && aGridTileType == EGridTileType.ReservedForPlayer) 
            {
                // Only reserved tiles placed for a real player ID (not the default -1) show that
                // player's corporation icon, and the reserved prefab must carry a
                // ReservedTileController.
                TM_PlayerBoardData boardPlayerData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
                ReservedTileController reservedTile = m_GridTileObject.GetComponent<ReservedTileController>();
                reservedTile.SetCorporationSprite(boardPlayerData.Corporation);
            }

            TileRandomizer tileRandomizer = m_GridTileObject.GetComponent<TileRandomizer>();

            if (tileRandomizer != null)
            {
                // Prefabs without a TileRandomizer leave TileVarianceID at its previous value,
                // which is zero for a tile that never had one.
                TileVarianceID = tileRandomizer.RandomizeTile(BoardTileID, aGridTileType);
            }
        }
    }

    private void PlayTilePlacementSound(EGridTileType aGridTileType)
    {
        switch (aGridTileType)
        {
            case EGridTileType.Ocean:
            case EGridTileType.Flooding:
                AudioInterface.PlaySound("SFX_TILE_OCEANPLACEMENT", 1f, 0f, 0f, null);
                break;
            case EGridTileType.City:
              // City placement picks its sound by board location, so the two named locations get
              // their own cues. Types without a case below play no sound.
              if (GridLocationName == EGridTileLocationName.PhobosSpaceHaven)
              {
                AudioInterface.PlaySound("SFX_TILE_PHOBOS", 1f, 0f, 0f, null);
              }
              else if (GridLocationName == EGridTileLocationName.GanymedeColony)
              {
                AudioInterface.PlaySound("SFX_TILE_GANYMEDE", 1f, 0f, 0f, null);
              } 
              else
              {
                AudioInterface.PlaySound("SFX_TILE_CITYPLACEMENT", 1f, 0f, 0f, null);
              }
              
              break;
            case EGridTileType.Greenery:
                AudioInterface.PlaySound("SFX_TILE_GREENERYPLACEMENT", 1f, 0f, 0f, null);
                break;
            case EGridTileType.Capital:
                AudioInterface.PlaySound("SFX_TILE_CAPITAL", 1f, 0f, 0f, null);
                break;
            case EGridTileType.NaturalPreserve:
                AudioInterface.PlaySound("SFX_TILE_NATURAL", 1f, 0f, 0f, null);
                break;
            case EGridTileType.MiningArea:
                AudioInterface.PlaySound("SFX_TILE_MINING", 1f, 0f, 0f, null);
                break;
            case EGridTileType.CommercialDistrict:
                AudioInterface.PlaySound("SFX_TILE_COMMERCIAL", 1f, 0f, 0f, null);
                break;
            case EGridTileType.NuclearZone:
                AudioInterface.PlaySound("SFX_TILE_NUCLEAR", 1f, 0f, 0f, null);
                break;
            case EGridTileType.IndustrialCenter:
                AudioInterface.PlaySound("SFX_TILE_INDUSTRIAL", 1f, 0f, 0f, null);
                break;
            case EGridTileType.EcologicalZone:
                AudioInterface.PlaySound("SFX_TILE_ECO", 1f, 0f, 0f, null);
                break;
            case EGridTileType.LavaFlows:
                AudioInterface.PlaySound("SFX_TILE_VOLCANO", 1f, 0f, 0f, null);
                break;
            case EGridTileType.MoholeArea:
                AudioInterface.PlaySound("SFX_TILE_MOHOLE", 1f, 0f, 0f, null);
                break;
            case EGridTileType.RestrictedArea:
                AudioInterface.PlaySound("SFX_TILE_RESTRICTED", 1f, 0f, 0f, null);
                break;
            case EGridTileType.ReservedForPlayer:
                AudioInterface.PlaySound("SFX_TILE_RESERVED", 1f, 0f, 0f, null);
                break;
        }
    }

    private void RemoveSpawnedObject()
    {
        // A destroyed UnityEngine.Object also tests false here, so a prefab already destroyed
        // elsewhere is not destroyed twice.
        if (m_GridTileObject)
        {
            Destroy(m_GridTileObject);
            m_GridTileObject = null;
        }
    }

    public void HighlightTile()
    {
        // Re-applies the baseline colors captured in Initialize at full alpha.
        HighlightTile(m_MatColor1, m_MatColor2);
    }

    public void HighlightTile(Color aHighlightColor1, Color aHighlightColor2)
    {
        TooltipTrigger possibleTooltip = GetComponent<TooltipTrigger>();

        if (possibleTooltip != null)
        {
            possibleTooltip.ResetMaterialSaved();
        }
        
        m_ChildMeshRenderer.materials[0].SetColor("_Color1", aHighlightColor1);
        m_ChildMeshRenderer.materials[0].SetColor("_Color2", aHighlightColor2);
        // Highlights are fully opaque, unlike the DefaultTileAlpha used when unhighlighted.
        m_ChildMeshRenderer.materials[0].SetFloat("_Alpha", 1f);

        m_IsHighlighted = true;
    }

    public void UnhighlightTile()
    {
        // While a spawned tile prefab is present, the child material is left as it is and only the
        // flag clears.
        if (m_GridTileObject == null)
        {
            m_ChildMeshRenderer.materials[0].SetColor("_Color1", m_MatColor1);
            m_ChildMeshRenderer.materials[0].SetColor("_Color2", m_MatColor1);
            m_ChildMeshRenderer.materials[0].SetFloat("_Alpha", m_VisualTileController.DefaultTileAlpha);
            m_ChildMeshRenderer.materials[0].SetFloat("_Highlight", 0f);
        }

        m_IsHighlighted = false;
    }

    public bool IsHighlighted()
    {
        return m_IsHighlighted;
    }

    public void PlacePlayerMarker(Color aOwnerColor)
    {
        GameObject playerMarker = Instantiate(MonoSingleton<GameManager>.Instance.Game.Board.PlayerMarkerPrefab, transform);
        m_PlayerMarker = playerMarker.GetComponent<PlayerMarker>();
        // The marker is parented to the tile and placed at its local origin, so it sits on the
        // cell centre.
        m_PlayerMarker.transform.localPosition = new Vector3(0, 0, 0);
        m_PlayerMarker.SetColor(aOwnerColor);
    }

    public void RemovePlayerMarker()
    {
        if (m_PlayerMarker != null)
        {
            Destroy(m_PlayerMarker.gameObject);
            m_PlayerMarker = null;
        }
    }
    #endregion

    #region Public Properties

    public Vector3 Position { get; private set; }
    public EGridTileLocationName GridLocationName { get; private set; }
    /// <summary>
    /// Set only by SpawnGridTilePrefab, from the spawned prefab's TileRandomizer.
    /// </summary>
    public int TileVarianceID { get; private set; }

    #endregion

    #region Public Attributes

    [Header("Board Tile Info")]
    public int BoardTileID; 

    [Header("Placement Bonuses")]
    public GameObject PlacementBonusTilePrefab; //GameObject used to instantiate the placement bonuses under the proper Anchor.
    public GameObject PlacementBonusAnchorSolo; //Anchor under which the bonus is spawned when there is a single bonus.
    public GameObject PlacementBonusAnchorDuo1; //Anchor under which the first of 2 bonuses is spawned.
    public GameObject PlacementBonusAnchorDuo2; //Anchor under which the second of 2 bonuses is spawned.

    #endregion

    #region Private Attributes
    private Color m_MatColor1;
    private Color m_MatColor2;
    private bool m_IsHighlighted;
    private MeshRenderer m_ChildMeshRenderer;
    private VisualTileController m_VisualTileController;
    private VisualTilePlacement m_VisualTilePlacement;
    /// <summary>
    /// The hex material type that ResetTile returns the cell to.
    /// </summary>
    public EGridTileType DefaultMaterialType;
    private GameObject m_GridTileObject;
    private List<PlacementBonusTile> m_PlacementBonusTiles;
    private PlayerMarker m_PlayerMarker;
    #endregion
}
