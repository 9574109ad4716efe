/*
 * Shows a single placement-bonus icon. Initialize looks up the sprite for the given bonus kind in
 * the PlacementBonusTileDataSet asset and assigns it to the serialized Image; HexagonalBoardTile
 * calls it right after spawning the prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlacementBonusTile : MonoBehaviour
{
    public void Initialize(EBonusType aBonusType)
    {
        // Bonus kinds without a case leave the Image's current sprite unchanged. HeatProduction
        // maps to the heat sprite.
        switch (aBonusType)
        {
            case EBonusType.Card:
                m_ImgPlacementBonus.sprite = PlacementBonusTileDataSet.CardBonusAsset;
                break;
            case EBonusType.Steel:
                m_ImgPlacementBonus.sprite = PlacementBonusTileDataSet.SteelBonusAsset;
                break;
            case EBonusType.Titanium:
                m_ImgPlacementBonus.sprite = PlacementBonusTileDataSet.TitaniumBonusAsset;
                break;
            case EBonusType.Plant:
                m_ImgPlacementBonus.sprite = PlacementBonusTileDataSet.PlantBonusAsset;
                break;
            case EBonusType.HeatProduction:
                m_ImgPlacementBonus.sprite = PlacementBonusTileDataSet.HeatBonusAsset;
                break;
            case EBonusType.Temperature:
                m_ImgPlacementBonus.sprite = PlacementBonusTileDataSet.TemperatureBonusAsset;
                break;
            case EBonusType.WaterTile:
                m_ImgPlacementBonus.sprite = PlacementBonusTileDataSet.WaterBonusAsset;
                break;
        }
    }

    #region Public Attributes

    [Header("Bonus Image Bank")]
    public PlacementBonusTileDataSet PlacementBonusTileDataSet;

    #endregion

    #region Private Attributes

    /// <summary>
    /// Must be assigned in the prefab, since Initialize writes to it without a check.
    /// </summary>
    [SerializeField]
    private Image m_ImgPlacementBonus;

    #endregion
}
