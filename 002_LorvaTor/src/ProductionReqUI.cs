/*
 * Renders a resource-production requirement as the icon of its resource type, taken from the
 * shared data set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProductionReqUI : BaseCardRequirementUI
{
    [SerializeField]
    private CardResourceDataSet m_CardResourceDataSet;
    [SerializeField]
    private Image m_ImgResource;

    #region Public Methods

    public override void ConfigureCardRequirementUI(TM_CardRequirement aCardRequirement)
    {
        // Other requirement types are ignored, leaving the image as set in the prefab.
        var productionReqUI = aCardRequirement as ResourceProductionRequirement;
        if (productionReqUI == null)
        {
            return;
        }

        m_ImgResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(productionReqUI.ResourceType);
    }

    #endregion
}
