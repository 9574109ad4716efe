/*
 * Shows a look-at-card action. A localized description appears only for a single card that is not
 * free; in every other case the container is left as it is.
 */
using UnityEngine;
using TMPro;

public class LookAtCardActionUI : BaseCardActionUI
{
	[Header("Description Container")]
	[SerializeField] private GameObject m_DescriptionContainer;
	[SerializeField] private TextMeshProUGUI m_TxtDescription;

	[Header("Localization IDs")]
	public string m_LocID_DrawSingleCard_NotFree;
	
	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		LookAtCardAction lookAtCardActionData = aCardAction as LookAtCardAction;
		
		if (lookAtCardActionData == null)
		{
			return;
		}
		
		// Draw 1 Card Action.
		if(lookAtCardActionData.Value == 1 && !lookAtCardActionData.IsFree)
		{
			m_DescriptionContainer.SetActive(true);
			m_TxtDescription.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText(m_LocID_DrawSingleCard_NotFree);
		}
	}
}
