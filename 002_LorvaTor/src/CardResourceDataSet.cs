/*
 * Asset holding four tables, filled in the inspector, that map resource types, tags, grid tiles
 * and global parameters to sprites, plus a color for each tag. Each getter scans its table in a
 * loop and returns the first matching entry, so a duplicate further down a list is never reached.
 * A missing entry yields null for every sprite getter.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class CardResourceDataSet : ScriptableObject
{
	[Header("Resources")]
	[SerializeField]
	private List<ResourceDataSet>				m_ResourceDataSets												= new List<ResourceDataSet>();

	[Header("Tags")]
	[SerializeField]
	private List<TagDataSet>					m_TagDataSets													= new List<TagDataSet>();

	[Header("Grid Tiles")]
	[SerializeField]
	private List<GridTileDataSet>				m_GridTileDataSets												= new List<GridTileDataSet>();

	[Header("Global Parameters")]
	[SerializeField]
	private List<GlobalParamDataSet>			m_GlobalParamDataSets											= new List<GlobalParamDataSet>();

	public Sprite GetGlobalParamSpriteByGlobalParamType(EGlobalParameter aGlobalParameter)
	{
		for(int i = 0; i < m_GlobalParamDataSets.Count; i++)
		{
			if(m_GlobalParamDataSets[i].GlobalParameter == aGlobalParameter)
			{
				return m_GlobalParamDataSets[i].GlobalParamSprite;
			}
		}

		return null;
	}

	public Sprite GetTileSpriteByTileType(EGridTileType aGridTileType)
	{
		for(int i = 0; i < m_GridTileDataSets.Count; i++)
		{
			if(m_GridTileDataSets[i].GridTileType == aGridTileType)
			{
				return m_GridTileDataSets[i].GridTileSprite;
			}
		}

		return null;
	}

	public Sprite GetTagSpriteByTagType(ETagType aTagType)
	{
		for(int i = 0; i < m_TagDataSets.Count; i++)
		{
			if(m_TagDataSets[i].TagType == aTagType)
			{
				return m_TagDataSets[i].TagSprite;
			}
		}

		return null;
	}

	/// <summary>
	/// A missing tag yields white, which is also the value a TagDataSet's Color holds until it is
	/// set in the inspector, so the two cases look the same.
	/// </summary>
	public Color GetTagColorByTagType(ETagType aTagType)
	{
		for(int i = 0; i < m_TagDataSets.Count; i++)
		{
			if(m_TagDataSets[i].TagType == aTagType)
			{
				return m_TagDataSets[i].Color;
			}
		}

		return Color.white;
	}

	public Sprite GetResourceSpriteByResourceType(EResourceType aResourceType)
	{
		for(int i = 0; i < m_ResourceDataSets.Count; i++)
		{
			if(m_ResourceDataSets[i].ResourceType == aResourceType)
			{
				return m_ResourceDataSets[i].ResourceSprite;
			}
		}

		return null;
	}
}

[Serializable]
public class ResourceDataSet
{
	public EResourceType			ResourceType;
	public Sprite					ResourceSprite;
}

/// <summary>
/// Read by both GetTagSpriteByTagType and GetTagColorByTagType, so one entry supplies both the icon
/// and its tint.
/// </summary>
[Serializable]
public class TagDataSet
{
	public ETagType			TagType;
	public Sprite			TagSprite;
	public Color			Color = Color.white;
}

[Serializable]
public class GridTileDataSet
{
	public EGridTileType		GridTileType;
	public Sprite				GridTileSprite;
}

[Serializable]
public class GlobalParamDataSet
{
	public EGlobalParameter		GlobalParameter;
	public Sprite				GlobalParamSprite;
}
