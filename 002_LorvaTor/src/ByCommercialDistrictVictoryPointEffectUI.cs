/*
 * Renders a victory-point effect counted per city tile: the effect's VP value beside a fixed tile
 * count and the City tile icon.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ByCommercialDistrictVictoryPointEffectUI : BaseVictoryPointEffectUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtVPAmount;
    [SerializeField]
    private TextMeshProUGUI m_TxtTileAmount;
    [SerializeField]
    private Image m_TileImage;

    [SerializeField]
    private CardResourceDataSet m_CardResourceDataSet;

    #region Public Methods

    public override void ConfigureVPEffectUI(IncreaseVictoryPointEffect aCardVPEffect)
    {
        m_TxtVPAmount.text = aCardVPEffect.Value.ToString();
        // Always one; the effect's own amount fields are not read here.
        m_TxtTileAmount.text = "1";
        m_TileImage.sprite = m_CardResourceDataSet.GetTileSpriteByTileType(EGridTileType.City);
    }
    #endregion

}
