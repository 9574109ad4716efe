/*
 * Renders a placed-tile requirement as the required tile count beside the tile type's icon.
 */
using TMPro;
using UnityEngine;
public class TilePlacedQuantityReqUI : BaseCardRequirementUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtTileQuantity;
    [SerializeField]
    private CardTileUI m_CardTileUI;
	
	#region Public Methods

    public override void ConfigureCardRequirementUI(TM_CardRequirement aCardRequirement)
    {
        var tilePlacedReqUI = aCardRequirement as AmountTilePlacedRequirement;
        if (tilePlacedReqUI == null)
        {
            return;
        }

        // Unlike TagsReqUI, the count is always printed, even when it is 1.
        m_TxtTileQuantity.text = tilePlacedReqUI.Value.ToString();
        m_CardTileUI.SetTile(tilePlacedReqUI.TileType);
    }

    #endregion
}
