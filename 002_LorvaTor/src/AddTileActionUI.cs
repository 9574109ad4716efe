/*
 * Sets up a tile-placement icon from the action's tile type. A reserved-for-player tile hides the
 * tile image and plus sign and shows the land-claim marker instead. Every other type is drawn by
 * the tile UI, and the extra mining-area or flooding marker is turned on when that marker is
 * assigned.
 */
using UnityEngine;

public class AddTileActionUI : BaseCardActionUI
{
    [SerializeField] private CardTileUI m_CardTileUI;
    [SerializeField] private GameObject m_Plus;
    [SerializeField] private GameObject m_LandClaim;
    [SerializeField] private GameObject m_MinningArea;
    [SerializeField] private GameObject m_Flooding;

    public override void ConfigureCardActionUI(TM_CardAction aCardAction)
    {
        AddTileAction addTileAction = aCardAction as AddTileAction;
        if (addTileAction == null)
        {
            return;
        }

        if (addTileAction.TileType == EGridTileType.ReservedForPlayer)
        {
            m_CardTileUI.gameObject.SetActive(false);
            m_Plus.SetActive(false);
            
            // The marker objects are optional in the inspector. Each one is null-checked, so an
            // unassigned marker is simply not shown.
            if (m_LandClaim != null)
            {
                m_LandClaim.SetActive(true);
            }
        }
        else
        {
            // In this branch the plus sign and the tile UI keep whatever active state the prefab
            // gives them.
            m_CardTileUI.SetTile(addTileAction.TileType);

            if (addTileAction.TileType == EGridTileType.MiningArea && m_MinningArea != null)
            {
                m_MinningArea.SetActive(true);
            }

            if (addTileAction.TileType == EGridTileType.Flooding && m_Flooding != null)
            {
                m_Flooding.SetActive(true);
            }
        }
    }
}
