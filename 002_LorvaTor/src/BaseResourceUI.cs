/*
 * Resource icon widget. SetResource looks up the sprite for a resource type and can also set the
 * amount text and toggle a production background. The red border is shown or hidden on its own.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BaseResourceUI : MonoBehaviour
{
	[SerializeField] protected CardResourceDataSet m_CardResourceDataSet;
	[SerializeField] protected Image m_ImgResource;
	[SerializeField] protected Image m_ImgProductionBg;
	[SerializeField] protected TextMeshProUGUI m_TxtAmount;
	[SerializeField] protected Image m_ImgRedBorder;
	
	public virtual void SetResource(EResourceType aResourceType, bool aIsProduction, int aAmount)
	{
		m_ImgResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(aResourceType);
		m_TxtAmount.text = aAmount.ToString();

		// The production background is optional. Unity's object truth test skips it when it is
		// unassigned or destroyed.
		if (m_ImgProductionBg)
		{
			m_ImgProductionBg.enabled = aIsProduction;	
		}
	}

	public virtual void SetResource(EResourceType aResourceType)
	{
		m_ImgResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(aResourceType);
	}
	
	public virtual void SetTextAmount(int aAmount)
	{
		m_TxtAmount.text = aAmount.ToString();
	}

	public void SetRedBorderVisible(bool aVisible)
	{
		m_ImgRedBorder.gameObject.SetActive(aVisible);
	}
}
