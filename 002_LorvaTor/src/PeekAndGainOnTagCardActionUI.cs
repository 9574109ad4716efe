/*
 * Shows a peek-and-gain action. It turns on its container and sets the sprites for the tag the
 * drawn card must have and for the card resource gained. Other action types change nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PeekAndGainOnTagCardActionUI : BaseCardActionUI
{
	[Header("Gain On Tag Container")]
	[SerializeField] private GameObject m_GainOnTagContainer;
	[SerializeField] private Image m_ImgTag;
	[SerializeField] private Image m_ImgCardResource;
	[SerializeField] private CardResourceDataSet m_CardResourceDataSet;
	
	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		PeekAndGainOnTagCardAction peekAndGainOnTagCardActionData = aCardAction as PeekAndGainOnTagCardAction;
		
		if (peekAndGainOnTagCardActionData == null)
		{
			return;
		}
		
		m_GainOnTagContainer.SetActive(true);
		
		m_ImgTag.sprite = m_CardResourceDataSet.GetTagSpriteByTagType(peekAndGainOnTagCardActionData.DrawnCardTag);
		m_ImgCardResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(peekAndGainOnTagCardActionData.CardResourceToGain);
	}
}
