using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows points per ocean tile, with the tile count and image fixed to 1 and ocean.
/// </summary>
public class ByCapitalVictoryPointEffectUI : BaseVictoryPointEffectUI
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
        m_TxtTileAmount.text = "1"; // No need for it to be dynamic since only the capital VP Effect UI uses this UI for now.
        m_TileImage.sprite = m_CardResourceDataSet.GetTileSpriteByTileType(EGridTileType.Ocean); // Same as the above text
    }
    #endregion

}
