/*
 * Shows a terraforming rating gain by spawning the rating prefab under this object and setting its
 * amount to the action's value.
 */
using UnityEngine;

public class IncreaseTerraformingActionUI : BaseCardActionUI
{
	[SerializeField] private GameObject m_TerraRatingPrefab;
	
	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		IncreaseTerraformingRatingAction increaseTerraformingRatingAction = aCardAction as IncreaseTerraformingRatingAction;

		if (increaseTerraformingRatingAction == null)
		{
			return;
		}

		GameObject terraRatingGo = Instantiate(m_TerraRatingPrefab, this.transform);
		CardTerraratingUI cardTerraratingUI = terraRatingGo.GetComponent<CardTerraratingUI>();
		cardTerraratingUI.SetAmount(increaseTerraformingRatingAction.Value);
	}
}
