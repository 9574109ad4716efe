/*
 * Shows a draw-card action. The count text is kept only when more than one card is drawn and is
 * hidden otherwise.
 */
using UnityEngine;
using TMPro;

public class DrawCardActionUI : BaseCardActionUI
{
	[SerializeField] private TextMeshProUGUI m_TxtCardAmount;
	
	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		DrawCardAction drawCardAction = aCardAction as DrawCardAction;

		if (drawCardAction == null)
		{
			return;
		}

		if (drawCardAction.Value > 1)
		{
			m_TxtCardAmount.text = drawCardAction.Value.ToString();
		}
		else
		{
			m_TxtCardAmount.gameObject.SetActive(false);
		}
	}
}
