/*
 * Shows one tag icon taken from the shared resource data set, with an optional slot tint and red
 * outline.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using LorvaTor;

public class CardTagUI : MonoBehaviour 
{
	[SerializeField]
	private CardResourceDataSet		m_CardResourceDataSet											= null;

	[SerializeField]
	private Image					m_ImgTag														= null;

	[SerializeField]
	private Image					m_ImgTagSlot													= null;

	[SerializeField]
	private Image					m_ImgRedOutline												= null;

	public void SetTagSlotColor(Color32 aColor)
	{
		if(m_ImgTagSlot != null)
		{
			m_ImgTagSlot.color = aColor;
		}
	}

	public void ShowRedOutline(bool aShowRedOutline)
	{
		m_ImgRedOutline.enabled = aShowRedOutline;
	}

	public void SetTag(ETagType aTag)
	{
		m_ImgTag.sprite = m_CardResourceDataSet.GetTagSpriteByTagType(aTag);
	}

	/// <summary>
	/// Walks the ETagType values in the order Enum.GetValues returns them, which is ascending
	/// value. The first value for which HasOffsetFlag holds sets the sprite, so only one icon
	/// appears even when several match. If none match, the current sprite is kept.
	/// </summary>
	public void SetTagWithMultipleTags(ETagType aTags)
	{
		Array enumArray = Enum.GetValues(typeof(ETagType));
		for(int i = 0; i < enumArray.Length; i++)
		{
			ETagType tag = (ETagType) enumArray.GetValue(i);
			if(aTags.HasOffsetFlag(tag))
			{
				m_ImgTag.sprite = m_CardResourceDataSet.GetTagSpriteByTagType(tag);
				break;
			}
		}
	}

	public void SetTagColor(ETagType aTagType)
	{
		m_ImgTag.color = m_CardResourceDataSet.GetTagColorByTagType(aTagType);
	}

	public void HideTag()
	{
		m_ImgTag.gameObject.SetActive(false);
	}
}
