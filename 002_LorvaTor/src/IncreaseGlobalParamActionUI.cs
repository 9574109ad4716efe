/*
 * Shows the global parameter icon for an increase action. The amount text appears only when the
 * value is above one; for example, 2 shows "2" and 1 hides it.
 */
using UnityEngine;
using TMPro;

public class IncreaseGlobalParamActionUI : BaseCardActionUI
{
	[SerializeField] private CardGlobalParamUI m_CardGlobalParamUI;
	[SerializeField] private TextMeshProUGUI m_TxtAmount;

	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		IncreaseGlobalParameterAction increaseGlobalParamAction = aCardAction as IncreaseGlobalParameterAction;

		if(increaseGlobalParamAction == null)
		{
			return;
		}

		m_CardGlobalParamUI.SetGlobalParamImage(increaseGlobalParamAction.GlobalResourceType);

		if (increaseGlobalParamAction.Value > 1)
		{
			m_TxtAmount.text = increaseGlobalParamAction.Value.ToString();
		}
		else
		{
			m_TxtAmount.gameObject.SetActive(false);
		}
	}
}
