/*
 * Maps each grid tile type to its spawned prefab and its hex material from a
 * GridTileEffectDataSet, and tints the planet mesh under a tile by fading the color of the nearest
 * vertex. Start copies the mesh vertices and builds a matching color buffer. ChangeTileType
 * returns the material and starts a LerpVertex coroutine, which writes into that buffer and
 * uploads it to the mesh every frame. Start must have run before any fade, because LerpVertex
 * indexes the buffer that Start creates. HexagonalBoardTile uses GetGridTilePrefab, ChangeTileType
 * and DefaultTileAlpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class VisualTileController : MonoBehaviour
{
    public MeshFilter planetMeshFilter;
    public GridTileEffectDataSet GridTileEffectDataSet;

    Mesh planetMesh;
    Vector3[] vertices;
    /// <summary>
    /// Vertex color buffer kept in step with vertices; each fade writes one entry and then uploads
    /// the whole array.
    /// </summary>
    Color32[] colors;
    /// <summary>
    /// Child-material alpha that HexagonalBoardTile restores when a cell is unhighlighted.
    /// </summary>
    public float DefaultTileAlpha = 0.25f;
    
    private void Start()
    {
        // Reading MeshFilter.mesh gives this object its own copy of the mesh, so the color writes
        // do not alter the shared mesh asset.
        planetMesh = planetMeshFilter.mesh;
        vertices = planetMesh.vertices;
        colors = new Color32[vertices.Length];

        // Starts every vertex at transparent black. The first fade on a vertex begins from that
        // color, and any colors the mesh already had are replaced on the first upload.
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = new Color32(0, 0, 0, 0);
        }
    }

    public GameObject GetGridTilePrefab(EGridTileType aGridTileType)
    {
        GameObject possiblePlayerColoredTilePrefab = null;

        switch (aGridTileType)
        {
            // Normal returns null, so HexagonalBoardTile spawns nothing for it and keeps any
            // existing object.
            case EGridTileType.Normal:
                break;
            case EGridTileType.Ocean:
            // Ocean and Flooding share the water prefab, just as they share the water material
            // below.
            case EGridTileType.Flooding:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabWater;
                break;
            case EGridTileType.Greenery:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabGrass;
                break;
            case EGridTileType.City:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabCity;
                break;
            case EGridTileType.Capital:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabCapital;
                break;
            case EGridTileType.NaturalPreserve:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabNaturalPreserve;
                break;
            case EGridTileType.MiningArea:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabMiningArea;
                break;
            case EGridTileType.CommercialDistrict:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabCommercialDistrict;
                break;
            case EGridTileType.NuclearZone:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabNuclearZone;
                break;
            case EGridTileType.IndustrialCenter:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabIndustrialCenter;
                break;
            case EGridTileType.EcologicalZone:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabEcologicalZone;
                break;
            case EGridTileType.LavaFlows:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabLavaFlows;
                break;
            case EGridTileType.MoholeArea:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabMoholeArea;
                break;
            case EGridTileType.RestrictedArea:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabRestrictedArea;
                break;
            case EGridTileType.ReservedForPlayer:
                possiblePlayerColoredTilePrefab = GridTileEffectDataSet.PrefabReservedTile;
                break;
            // Types with no prefab case, including Ganymede, log a message and return null.
            default:
                print("[VisualTileController] - The tile type " + aGridTileType + " is not handled");
                break;
        }

        return possiblePlayerColoredTilePrefab;
    }

    public Material ChangeTileType(Vector3 point, EGridTileType tileSwitchType)
    {
        // Fallback material for any type not matched below, including ReservedForPlayer, which
        // SetAsTileType does not pass here.
        Material hexNormalMat = GridTileEffectDataSet.HexGrayedMat;

        switch (tileSwitchType)
        {
            case EGridTileType.Normal:
                // Each case starts a fade on the mesh vertex nearest to point, toward that type's
                // color at that type's speed, and then picks that type's material.
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorNormal, GridTileEffectDataSet.SpeedNormal));
                hexNormalMat = GridTileEffectDataSet.HexNormalMat;
                break;
            case EGridTileType.Ocean:
            case EGridTileType.Flooding:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorWater, GridTileEffectDataSet.SpeedWater));
                hexNormalMat = GridTileEffectDataSet.HexWaterMat;
                break;
            case EGridTileType.Greenery:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorGrass, GridTileEffectDataSet.SpeedGrass));
                hexNormalMat = GridTileEffectDataSet.HexGreeneryMat;
                break;
            case EGridTileType.City:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorCity, GridTileEffectDataSet.SpeedCity));
                hexNormalMat = GridTileEffectDataSet.HexCityMat;
                break;
            case EGridTileType.Capital:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorCapital, GridTileEffectDataSet.SpeedCapital));
                hexNormalMat = GridTileEffectDataSet.HexCapitalMat;
                break;
            case EGridTileType.NaturalPreserve:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorNaturalPreserve, GridTileEffectDataSet.SpeedNaturalPreserve));
                hexNormalMat = GridTileEffectDataSet.HexNaturalPreserveMat;
                break;
            case EGridTileType.MiningArea:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorMiningArea, GridTileEffectDataSet.SpeedMiningArea));
                hexNormalMat = GridTileEffectDataSet.HexMiningAreaMat;
                break;
            case EGridTileType.CommercialDistrict:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorCommercialDistrict, GridTileEffectDataSet.SpeedCommercialDistrict));
                hexNormalMat = GridTileEffectDataSet.HexCommercialDistrictMat;
                break;
            case EGridTileType.NuclearZone:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorNuclearZone, GridTileEffectDataSet.SpeedNuclearZone));
                hexNormalMat = GridTileEffectDataSet.HexNuclearZoneMat;
                break;
            case EGridTileType.IndustrialCenter:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorIndustrialCenter, GridTileEffectDataSet.SpeedIndustrialCenter));
                hexNormalMat = GridTileEffectDataSet.HexIndustrialCenterMat;
                break;
            case EGridTileType.EcologicalZone:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorEcologicalZone, GridTileEffectDataSet.SpeedEcologicalZone));
                hexNormalMat = GridTileEffectDataSet.HexEcologicalZoneMat;
                break;
            case EGridTileType.LavaFlows:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorLavaFlows, GridTileEffectDataSet.SpeedLavaFlows));
                hexNormalMat = GridTileEffectDataSet.HexLavaFlowsMat;
                break;
            case EGridTileType.MoholeArea:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorMoholeArea, GridTileEffectDataSet.SpeedMoholeArea));
                hexNormalMat = GridTileEffectDataSet.HexMoholeAreaMat;
                break;
            case EGridTileType.RestrictedArea:
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorRestrictedArea, GridTileEffectDataSet.SpeedRestrictedArea));
                hexNormalMat = GridTileEffectDataSet.HexRestrictedAreaMat;
                break;
            
            case EGridTileType.Ganymede:
                // Ganymede reuses the Normal fade color and speed but has its own material.
                StartCoroutine(LerpVertex(point, GridTileEffectDataSet.ColorNormal, GridTileEffectDataSet.SpeedNormal));
                hexNormalMat = GridTileEffectDataSet.HexGanymedeMat;
                break;

            // Unhandled types start no fade and return the grayed material.
            default:
                print("[VisualTileController] - The tile type " + tileSwitchType + " is not handled");
                break;
        }

        return hexNormalMat;
    }

    /// <summary>
    /// Fades the color of the vertex nearest to point from its current buffer value toward col. f
    /// rises by speed × deltaTime each frame: speed 0.5 at 60 fps adds about 0.0083 per frame and
    /// takes about 120 frames (2 s), while the default 0.01 takes about 100 s.
    /// </summary>
    public IEnumerator LerpVertex(Vector3 point, Color col, float speed = 0.01f)
    {
        if (vertices == null)
            yield return null;
        // find nearest vertex
        Color baseCol = colors[MathUtils.NearestVertexTo(vertices, point)];
        // baseCol, read just above, stays fixed for the whole fade; each step blends from it
        // toward col rather than from the last written color.
        float f = 0.0f;
        while (f < 1.0f)
        {
            Color c = Color.Lerp(baseCol, col, f);
            colors[MathUtils.NearestVertexTo(vertices, point)] = c;
            // Assigning colors32 uploads the whole buffer, so the latest writes of every running
            // fade appear together.
            planetMesh.colors32 = colors;
            // Yields before advancing f, so the first frame writes exactly baseCol.
            yield return null;
            f += speed * Time.deltaTime;
        }
    }
}
