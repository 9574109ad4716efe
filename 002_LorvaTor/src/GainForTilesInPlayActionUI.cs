using UnityEngine;

public class GainForTilesInPlayActionUI : BaseCardActionUI
{
	[SerializeField] private CardActionUIDataSet m_CardActionUIDataSet;
	[SerializeField] private IncreaseResourceActionUI m_GainedResource;
	[SerializeField] private CardTileUI m_CardTileUI;
	[SerializeField] private GameObject m_RedBorder;

	public override void ConfigureCardActionUI(TM_CardAction aCardAction)
	{
		GainForTilesInPlayAction gainForTilesInPlayAction = aCardAction as GainForTilesInPlayAction;

		if(gainForTilesInPlayAction == null)
		{
			return;
		}

		// Red Border will show for all targets except "Self"
		m_RedBorder.SetActive(gainForTilesInPlayAction.Target != ECardTarget.Self);
		
		// Show tile type that will get the resource/productions.
		m_CardTileUI.SetTile(gainForTilesInPlayAction.GridTileType);
		
		// Show resource/production that will be gained.
		m_GainedResource.ConfigureResourceUI(gainForTilesInPlayAction.ResourceTypeToGain, gainForTilesInPlayAction.IsProductionResource, 1);
	}
}
