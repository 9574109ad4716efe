/*
 * Displays an add-resource-to-card effect. A resource type of None shows only the favorite-project
 * text, while any other type hides that text and spawns one non-production resource widget
 * carrying the effect's value and target.
 */
using UnityEngine;

public class AddResourceToCardEffectUI : BaseCardEffectUI
{
    [Header("CEO's Favorite Project")]
    [SerializeField]
    private GameObject m_TxtFavoriteProject = null;

    [Header("Prefabs")]
    [SerializeField]
    private GameObject m_CardResourcePrefab = null;

    [SerializeField]
    private Transform m_ResourceContainer = null;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        AddResourceToCardEffect addResourceToCardEffect = aCardEffect as AddResourceToCardEffect;
        if (addResourceToCardEffect == null)
        {
            return;
        }

        if (addResourceToCardEffect.ResourceType == EResourceType.None)
        {
            m_TxtFavoriteProject.SetActive(true);
        }
        else
        {
            m_TxtFavoriteProject.SetActive(false);
            ConfigureResourceUI(addResourceToCardEffect.ResourceType, false, addResourceToCardEffect.Value, addResourceToCardEffect.CardResourceTarget);
        }
    }

    /// <summary>
    /// Public so callers can choose the production flag themselves. It spawns one resource widget
    /// under the resource container and sets its type, production flag and amount from the
    /// arguments.
    /// </summary>
    public void ConfigureResourceUI(EResourceType aResourceType, bool aIsProduction, int aAmount, ECardResourceTarget aTarget)
    {
        GameObject curCardResource = Instantiate(m_CardResourcePrefab, m_ResourceContainer);
        BaseResourceUI resourceUI = curCardResource.GetComponent<BaseResourceUI>();
        resourceUI.SetResource(aResourceType, aIsProduction, aAmount);

        // Only opponent-card and any-card targets turn the red border on; other targets leave the
        // border as the prefab set it.
        switch (aTarget)
        {
            case ECardResourceTarget.AnyOpponentCard:
            case ECardResourceTarget.AnyCard:
                resourceUI.SetRedBorderVisible(true);
                break;
        }
    }
}
