/*
 * Fills a by-tile-type victory point widget from an IncreaseVictoryPointEffect: the points, the
 * tile amount and the tile's sprite looked up in the CardResourceDataSet.
 */
using DG.Tweening;
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ByTileTypeVictoryPointEffectUI : BaseVictoryPointEffectUI
{   [SerializeField] TextMeshProUGUI m_TxtVPAmount;
    [SerializeField] TextMeshProUGUI m_TxtTileAmount;
    [SerializeField] Image m_TileImage;

    [SerializeField] CardResourceDataSet m_CardResourceDataSet;
    public override void ConfigureVPEffectUI(IncreaseVictoryPointEffect aCardVPEffect)
    {
        m_TxtVPAmount.text = aCardVPEffect.Value.ToString();
        m_TxtTileAmount.text = aCardVPEffect.TileAmount.ToString();
        m_TileImage.sprite = m_CardResourceDataSet.GetTileSpriteByTileType(aCardVPEffect.TileType);
    }
}
