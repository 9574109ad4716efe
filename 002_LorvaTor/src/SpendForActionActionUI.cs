/*
 * Shows a pay-for-result action. It displays the cost resource and then the resulting actions
 * through a CardActionController, and TryUpdateResourceUI can later lower the shown cost.
 */
using UnityEngine;

public class SpendForActionActionUI : BaseCardActionUI
{
	[SerializeField] private CardResourceDataSet m_CardResourceDataSet;
	[SerializeField] private CardActionController m_CardActionController;

	[SerializeField] private GameObject m_CardResourcePrefab;
	[SerializeField] private GameObject m_IncreaseResourcePrefab;

	[SerializeField] private GameObject m_CardResourceContainer;
	
	private ResourceUI m_CardResourceUI;
	private SpendForResourceAction m_SpendForResourceAction;

	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		m_SpendForResourceAction = aCardAction as SpendForResourceAction;

		if (m_SpendForResourceAction == null)
		{
			return;
		}

		// For a production cost, the production prefab is spawned first and becomes the container,
		// so the resource icon ends up nested inside it.
		if (m_SpendForResourceAction.IsProdResource)
		{
			GameObject increaseResourceGo = Instantiate(m_IncreaseResourcePrefab, m_CardResourceContainer.transform);
			m_CardResourceContainer = increaseResourceGo;
		}

		GameObject resourceGo = Instantiate(m_CardResourcePrefab, m_CardResourceContainer.transform);
		m_CardResourceUI = resourceGo.GetComponent<ResourceUI>();
		m_CardResourceUI.SetResource(m_SpendForResourceAction.CostResource, m_SpendForResourceAction.IsProdResource, m_SpendForResourceAction.Value);

		m_CardActionController.ConfigureActions(m_SpendForResourceAction.ResultingActions);
	}

	/// <summary>
	/// Shows the cost reduced by aAmount; for example, Value 5 and aAmount 2 display 3. It does
	/// nothing until ConfigureCardActionUI has created the icon.
	/// </summary>
	public void TryUpdateResourceUI(EResourceType aResourceType, int aAmount)
	{
		if (m_CardResourceUI != null)
		{
			m_CardResourceUI.SetResource(m_SpendForResourceAction.CostResource, m_SpendForResourceAction.IsProdResource, m_SpendForResourceAction.Value - aAmount);
		}
	}
}
