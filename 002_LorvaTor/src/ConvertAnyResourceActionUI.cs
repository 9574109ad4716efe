/*
 * Shows the icon of the resource a conversion action consumes. Actions of any other type leave the
 * widget unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConvertAnyResourceActionUI : BaseCardActionUI
{
	[SerializeField] private Image m_ImgResourceToConvert;
	[SerializeField] private CardResourceDataSet m_CardResourceDataSet;

	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		ConvertResourceAction convertResourceAction = aCardAction as ConvertResourceAction;

		if (convertResourceAction == null)
		{
			return;
		}

		m_ImgResourceToConvert.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(convertResourceAction.ResourceToConvert);
	}
}
