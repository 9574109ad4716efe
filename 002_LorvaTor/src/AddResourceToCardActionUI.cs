/*
 * Shows an add-resource-to-card action as one resource icon. The action's resource type and value
 * go to a newly instantiated resource prefab. The targets AnyOpponentCard and AnyCard also turn on
 * the icon's red border.
 */
using UnityEngine;

public class AddResourceToCardActionUI : BaseCardActionUI
{
    [Header("Prefabs")]
    [SerializeField] private GameObject m_CardResourcePrefab;

    /// <summary>
    /// Kept so SetTextAmount can change the displayed amount later. Only ConfigureResourceUI
    /// assigns it, so it is null until that has run.
    /// </summary>
    private BaseResourceUI m_ResourceUI;

    public override void ConfigureCardActionUI(TM_CardAction aCardAction)
    {
        AddResourceToCardAction addResourceToCardAction = aCardAction as AddResourceToCardAction;
        if (addResourceToCardAction == null)
        {
            return;
        }

        // Production is passed as false, so the action always shows a plain resource amount.
        ConfigureResourceUI(addResourceToCardAction.ResourceType, false, addResourceToCardAction.Value, addResourceToCardAction.CardResourceTarget);
    }
    
    public void ConfigureResourceUI(EResourceType aResourceType, bool aIsProduction, int aAmount, ECardResourceTarget aTarget)
    {
        // Each call adds another instance under this object, and m_ResourceUI then refers only to
        // the newest one.
        GameObject cardResource = Instantiate(m_CardResourcePrefab, transform);
        m_ResourceUI = cardResource.GetComponent<BaseResourceUI>();
        m_ResourceUI.SetResource(aResourceType, aIsProduction, aAmount);

        // Any other target leaves the border as the prefab has it.
        switch (aTarget)
        {
            case ECardResourceTarget.AnyOpponentCard:
            case ECardResourceTarget.AnyCard:
                m_ResourceUI.SetRedBorderVisible(true);
                break;
        }
    }

    public void SetTextAmount(int aAmount)
    {
        m_ResourceUI.SetTextAmount(aAmount);
    }
}
