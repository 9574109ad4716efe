/*
 * Shows a resource increase by spawning one resource widget under the container, set with the
 * effect's resource type, production flag and value.
 */
using UnityEngine;

public class IncreaseResourceEffectUI : BaseCardEffectUI
{
    [Header("Prefabs")]
    [SerializeField]
    private GameObject m_CardResourcePrefab = null;

    [Header("Production Resource")]
    [SerializeField]
    private GameObject m_ProductionBackgroundObject = null;

    [Header("UI")]
    [SerializeField]
    private Transform m_Container = null;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        IncreaseResourceEffect increaseResEffect = aCardEffect as IncreaseResourceEffect;
        if (increaseResEffect == null)
        {
            return;
        }

        // The production background is optional. When it is assigned, it is visible only for
        // production increases.
        if (m_ProductionBackgroundObject)
        {
            m_ProductionBackgroundObject.SetActive(increaseResEffect.IsResourceProduction);
        }

        InstantiateCardResource(increaseResEffect, increaseResEffect.Value);
    }

    /// <summary>
    /// aAmount defaults to 0, but the only call in this class passes the effect's value.
    /// </summary>
    private void InstantiateCardResource(IncreaseResourceEffect aIncreaseResourceEffect, int aAmount = 0)
    {
        GameObject curCardResource = Instantiate(m_CardResourcePrefab, m_Container);
        BaseResourceUI resourceUI = curCardResource.GetComponent<BaseResourceUI>();
        resourceUI.SetResource(aIncreaseResourceEffect.ResourceType, aIncreaseResourceEffect.IsResourceProduction, aAmount);
    }
}
