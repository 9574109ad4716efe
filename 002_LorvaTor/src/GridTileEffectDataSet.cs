/*
 * Holds inspector-set visual data for board tiles as a ScriptableObject asset, with no logic of
 * its own. It is grouped into materials, colors, animation speeds and prefabs, one field per tile
 * kind.
 */
using UnityEngine;

public class GridTileEffectDataSet : ScriptableObject
{
    /// <summary>
    /// The four groups are not one-to-one. Materials add grayed and Ganymede entries that have no
    /// color, speed or prefab. Prefabs add a reserved-tile entry that has no material, color or
    /// speed. Nothing ties a field to its tile type, so new tile kinds must be added to each group
    /// they need by hand.
    /// </summary>
    [Header("Materials")]
    public Material HexGrayedMat;
    public Material HexNormalMat;
    public Material HexGreeneryMat;
    public Material HexCityMat;
    public Material HexWaterMat;
    public Material HexCapitalMat;
    public Material HexNaturalPreserveMat;
    public Material HexMiningAreaMat;
    public Material HexCommercialDistrictMat;
    public Material HexNuclearZoneMat;
    public Material HexIndustrialCenterMat;
    public Material HexEcologicalZoneMat;
    public Material HexLavaFlowsMat;
    public Material HexMoholeAreaMat;
    public Material HexRestrictedAreaMat;
    public Material HexGanymedeMat;

    /// <summary>
    /// Color32 stores each channel as a byte, 0 to 255, and not as a 0 to 1 float.
    /// </summary>
    [Header("Colors")]
    public Color32 ColorNormal;
    public Color32 ColorGrass;
    public Color32 ColorCity;
    public Color32 ColorWater;
    public Color32 ColorCapital;
    public Color32 ColorNaturalPreserve;
    public Color32 ColorMiningArea;
    public Color32 ColorCommercialDistrict;
    public Color32 ColorNuclearZone;
    public Color32 ColorIndustrialCenter;
    public Color32 ColorEcologicalZone;
    public Color32 ColorLavaFlows;
    public Color32 ColorMoholeArea;
    public Color32 ColorRestrictedArea;

    [Header("Animation Speeds")]
    public float SpeedNormal;
    public float SpeedGrass;
    public float SpeedCity;
    public float SpeedWater;
    public float SpeedCapital;
    public float SpeedNaturalPreserve;
    public float SpeedMiningArea;
    public float SpeedCommercialDistrict;
    public float SpeedNuclearZone;
    public float SpeedIndustrialCenter;
    public float SpeedEcologicalZone;
    public float SpeedLavaFlows;
    public float SpeedMoholeArea;
    public float SpeedRestrictedArea;

    [Header("Prefabs")]
    public GameObject PrefabGrass;
    public GameObject PrefabCity;
    public GameObject PrefabWater;
    public GameObject PrefabCapital;
    public GameObject PrefabNaturalPreserve;
    public GameObject PrefabMiningArea;
    public GameObject PrefabCommercialDistrict;
    public GameObject PrefabNuclearZone;
    public GameObject PrefabIndustrialCenter;
    public GameObject PrefabEcologicalZone;
    public GameObject PrefabLavaFlows;
    public GameObject PrefabMoholeArea;
    public GameObject PrefabRestrictedArea;
    public GameObject PrefabReservedTile;
}
