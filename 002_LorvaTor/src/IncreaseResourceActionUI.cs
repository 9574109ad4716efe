/*
 * Shows a resource gain by spawning one ResourceUI under this object. A production background is
 * toggled to match the gain.
 */
using UnityEngine;

public class IncreaseResourceActionUI : BaseCardActionUI
{
	[Header("Prefabs")] [SerializeField] private GameObject m_CardResourcePrefab;
	
	[Header("Production Resource")]
	[SerializeField] private GameObject m_ProductionBackgroundObject;
	
	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		IncreaseResourceAction increaseResourceActionData = aCardAction as IncreaseResourceAction;

		if (increaseResourceActionData == null)
		{
			return;
		}

		// Actions flagged this way are hidden unless they sit inside a CopyProductionElement and
		// carry a nonzero value.
		if (increaseResourceActionData.DoNotCreatePlayerAction)
		{
			if (GetComponentInParent<CopyProductionElement>() == null || increaseResourceActionData.Value == 0)
			{
				gameObject.SetActive(false);
				return;
			}
		}
		
		 ConfigureResourceUI(increaseResourceActionData.ResourceType, increaseResourceActionData.IsResourceProduction, increaseResourceActionData.Value);
	}
	
	/// <summary>
	/// Public so other action widgets can reuse it; each call instantiates another resource child
	/// under this transform.
	/// </summary>
	public void ConfigureResourceUI(EResourceType aResourceType, bool aIsProduction, int aAmount)
	{
		m_ProductionBackgroundObject.SetActive(aIsProduction);
        
		GameObject resourceGo = Instantiate(m_CardResourcePrefab, this.transform);
		ResourceUI resourceUI = resourceGo.GetComponent<ResourceUI>();
		resourceUI.SetResource(aResourceType, aIsProduction, aAmount);
	}
}
