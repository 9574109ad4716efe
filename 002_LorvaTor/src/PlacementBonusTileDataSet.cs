/*
 * Asset holding one sprite per placement-bonus kind; PlacementBonusTile.Initialize reads it to
 * pick the icon it shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlacementBonusTileDataSet : ScriptableObject
{
    #region Public Attributes

    [Header("Placement Bonus Assets")]
    public Sprite CardBonusAsset;
    public Sprite SteelBonusAsset;
    public Sprite TitaniumBonusAsset;
    public Sprite PlantBonusAsset;
    public Sprite HeatBonusAsset;
    public Sprite TemperatureBonusAsset;
    public Sprite WaterBonusAsset;

    #endregion
}
