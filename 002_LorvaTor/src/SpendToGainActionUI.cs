/*
 * Shows a spend-to-gain action as two rows. For each spending and resulting action it looks up a
 * prefab by action type, spawns and configures it, and parents it under the matching container.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpendToGainActionUI : BaseCardActionUI
{
	[SerializeField] private CardActionUIDataSet m_CardActionUIDataSet;
	
	[SerializeField] private Transform m_SpendActionsContainer;
	[SerializeField] private Transform m_GainActionsContainer;
	
	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		SpendToGainAction spendToGainAction = aCardAction as SpendToGainAction;

		if (spendToGainAction == null)
		{
			return;
		}

		// Spending Actions
		for (int i = 0; i < spendToGainAction.SpendingActions.Count; i++)
		{
			TM_CardAction spendingAction = spendToGainAction.SpendingActions[i];
			GameObject actionPrefab = m_CardActionUIDataSet.GetPrefabByRequirementType(spendingAction.ActionType);
			
			// Action types with no prefab in the data set are skipped without any message.
			if (actionPrefab != null)
			{
				GameObject actionGo = Instantiate(actionPrefab);
				BaseCardActionUI actionUi = actionGo.GetComponent<BaseCardActionUI>();
				
				actionUi.ConfigureCardActionUI(spendingAction);
				// Passing false for worldPositionStays lets the child take the container's local
				// layout instead of keeping its spawn position.
				actionUi.gameObject.transform.SetParent(m_SpendActionsContainer, false);

				// Spending card resources is stored as a negative value, so the label shows its
				// magnitude; for example, -2 displays as 2. Resulting actions get no such
				// adjustment.
				if (spendingAction.ActionType == ECardAction.AddResourceToCard)
				{
					AddResourceToCardActionUI addResourceToCardActionUi = actionUi as AddResourceToCardActionUI;
					addResourceToCardActionUi.SetTextAmount(Mathf.Abs(spendToGainAction.SpendingActions[i].Value));
				}
			}
		}
		
		// Resulting Actions
		for (int i = 0; i < spendToGainAction.ResultingActions.Count; i++)
		{
			TM_CardAction resultingAction = spendToGainAction.ResultingActions[i];
			GameObject actionPrefab = m_CardActionUIDataSet.GetPrefabByRequirementType(resultingAction.ActionType);
			
			if (actionPrefab != null)
			{
				GameObject actionGo = Instantiate(actionPrefab);
				BaseCardActionUI actionUi = actionGo.GetComponent<BaseCardActionUI>();
				
				actionUi.ConfigureCardActionUI(resultingAction);
				actionUi.gameObject.transform.SetParent(m_GainActionsContainer, false);
			}
		}
			
		// Forces an immediate canvas rebuild, so the layout already includes the newly parented
		// children.
		Canvas.ForceUpdateCanvases();
	}
}
