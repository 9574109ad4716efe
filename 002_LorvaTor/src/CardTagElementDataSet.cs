using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset that maps each tag type to a sprite and a localization key; both lookups scan the list
/// with Find, return null when no entry matches, and use the first entry when a tag type appears
/// more than once.
/// </summary>
public class CardTagElementDataSet : ScriptableObject
{
    [SerializeField]
    private List<TagElementDataSet> m_TagElementDataSets;

    public Sprite GetTagSpriteByTagType(ETagType aTagType)
    {
        TagElementDataSet tagElementDataSet = m_TagElementDataSets.Find(x => x.TagType == aTagType);
        return tagElementDataSet != null ? tagElementDataSet.TagSprite : null;
    }

    public string GetTagNameLocIdByTagType(ETagType aTagType)
    {
        TagElementDataSet tagElementDataSet = m_TagElementDataSets.Find(x => x.TagType == aTagType);
        return tagElementDataSet != null ? tagElementDataSet.TagNameLocId : null;
    }
}

/// <summary>
/// One entry of that list; it is serializable so it can be edited in the inspector.
/// </summary>
[System.Serializable]
public class TagElementDataSet
{
    public ETagType TagType;
    public Sprite TagSprite;
    public string TagNameLocId;
}
