/*
 * Shows a card-resource conversion as two action rows: the spending actions go to one controller
 * and the resulting actions to the other.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConvertCardResourceActionUI : BaseCardActionUI
{
	[SerializeField] private CardActionController m_StealResCardActionController;
	[SerializeField] private CardActionController m_GainResCardActionController;
	
	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		ConvertCardResourceAction convertCardResourceAction = aCardAction as ConvertCardResourceAction;

		if (convertCardResourceAction == null)
		{
			return;
		}

		ConfigureCardActions(convertCardResourceAction.SpendingActions, m_StealResCardActionController);
		ConfigureCardActions(convertCardResourceAction.ResultingActions, m_GainResCardActionController);
	}

	/// <summary>
	/// The actions are copied into a new List of TM_CardAction because List&lt;T&gt; is invariant,
	/// so a List of AddResourceToCardAction cannot be passed where ConfigureActions expects the
	/// base type.
	/// </summary>
	private void ConfigureCardActions(List<AddResourceToCardAction> aAddResourceActions, CardActionController aCardActionController)
	{
		List<TM_CardAction> tmActions = new List<TM_CardAction>();

		for (int i = 0; i < aAddResourceActions.Count; i++)
		{
			tmActions.Add(aAddResourceActions[i]);
		}

		aCardActionController.ConfigureActions(tmActions);
	}
}
