/*
 * Sets a tile icon's sprite from the shared resource data set; a tile type with no entry leaves
 * the image with a null sprite.
 */
using UnityEngine;
using UnityEngine.UI;

using LorvaTor;

public class CardTileUI : MonoBehaviour 
{
	[SerializeField]
	private CardResourceDataSet		m_CardResourceDataSet						= null;

	[SerializeField]
	private Image					m_ImgTile									= null;

	public void SetTile(EGridTileType aGridTileType)
	{
		m_ImgTile.sprite = m_CardResourceDataSet.GetTileSpriteByTileType(aGridTileType);
	}
}
