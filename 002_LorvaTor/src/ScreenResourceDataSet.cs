/*
 * Holds two inspector-edited tables that map grid tile types and score types to icon sprites. Each
 * getter scans its list in order and returns the first entry whose type matches, or null when none
 * does. Duplicate entries after the first are never returned.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class ScreenResourceDataSet : ScriptableObject
{
	#region Inspector variables

	[Header("Tile Icons")]
	[SerializeField]
	private List<TileIconData> m_TileIcons = new List<TileIconData>();

	[Header("Score Icons")]
	[SerializeField] private List<ScoreIconData> m_ScoreIconData = new List<ScoreIconData>();

	#endregion Inspector variables


	public Sprite GetTileIconByTileType(EGridTileType aGridTileType)
	{
		for (int i = 0; i < m_TileIcons.Count; i++)
		{
			if (m_TileIcons[i].TileType == aGridTileType)
			{
				return m_TileIcons[i].IconSprite;
			}
		}

		return null;
	}

	public Sprite GetScoreCategoryIcon(EScoreType aScoreType)
	{
		for (int i = 0; i < m_ScoreIconData.Count; i++)
		{
			if (m_ScoreIconData[i].ScoreType == aScoreType)
			{
				return m_ScoreIconData[i].IconSprite;
			}
		}

		return null;
	}
}

/// <summary>
/// Serializable so that its entries can be edited in the asset's inspector lists.
/// </summary>
[System.Serializable]
public class TileIconData
{
	public EGridTileType TileType;
	public Sprite IconSprite;
}

[System.Serializable]
public class ScoreIconData
{
	public EScoreType ScoreType;
	public Sprite IconSprite;
}
