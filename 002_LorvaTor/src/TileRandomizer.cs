using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one of a placed tile's look variants. The choice is drawn from the board tile's id, so
/// a tile looks the same each time the game is loaded.
/// </summary>
public class TileRandomizer : MonoBehaviour
{
	[SerializeField]
	[Tooltip("The tile's look variants; one is shown, the others hidden.")]
	private List<GameObject> m_Variants = new List<GameObject>();

	/// <summary>Shows the variant drawn for this tile and returns its index (0 with no variant).</summary>
	public int RandomizeTile(int aBoardTileID, EGridTileType aGridTileType)
	{
		if (m_Variants.Count == 0)
		{
			return 0;
		}
		int variance = new System.Random(aBoardTileID * 31 + (int)aGridTileType).Next(m_Variants.Count);
		for (int i = 0; i < m_Variants.Count; i++)
		{
			m_Variants[i].SetActive(i == variance);
		}
		return variance;
	}
}
