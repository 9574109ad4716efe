/*
 * Renders a steal-resource effect. It toggles the production background and the steal text, then
 * instantiates one resource icon under the container, set up with the type, production flag and
 * amount, with a red border when the target is not Self.
 */
using System;
using TMPro;
using UnityEngine;

public class StealResourceEffectUI : BaseCardEffectUI
{
    [Header("Prefabs")]
    [SerializeField]
    private GameObject m_CardResourcePrefab;

    [Header("Production Resource")]
    [SerializeField]
    private GameObject m_ProductionBackgroundObject;

    [Header("UI")]
    [SerializeField]
    private Transform m_Container;
    [SerializeField]
    private TextMeshProUGUI m_TxtSteal;

    #region Public Methods

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        var stealEffect = aCardEffect as StealResourceEffect;
        if (stealEffect == null)
        {
            return;
        }
        // The production background is optional in the prefab.
        if (m_ProductionBackgroundObject)
        {
            m_ProductionBackgroundObject.SetActive(stealEffect.IsResourceProduction);
        }
        // The steal text is shown only when the stolen resource is kept.
        m_TxtSteal.gameObject.SetActive(stealEffect.KeepResource);
        
        InstantiateCardResource(stealEffect, stealEffect.KeepResource, stealEffect.Value);
    }

    #endregion

    #region Private Methods

    private void InstantiateCardResource(StealResourceEffect aStealResourceEffect, bool aIsKeepResource, int aAmount = 0)
    {
        var instantiatedCardResource = Instantiate(m_CardResourcePrefab, m_Container);
        var cardResourceUI = instantiatedCardResource.GetComponent<BaseResourceUI>();
        // A kept resource has its amount made positive, so -2 becomes 2; otherwise the sign passes
        // through, and ResourceUI shows a minus for negatives.
        var amount = aIsKeepResource ? Math.Abs(aAmount) : aAmount;
        cardResourceUI.SetResource(aStealResourceEffect.ResourceType, aStealResourceEffect.IsResourceProduction, amount);
        cardResourceUI.SetRedBorderVisible(aStealResourceEffect.Target != ECardTarget.Self);
    }

    #endregion
}
