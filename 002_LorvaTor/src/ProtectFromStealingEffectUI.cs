/*
 * Shows a protect-from-stealing effect in one of two ways: as the on-card protection container, or
 * as a row of resource icons with one icon per listed resource.
 */
using UnityEngine;

public class ProtectFromStealingEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private GameObject m_CardProtectContainer;

    [SerializeField]
    private Transform m_ResourceContainer;

    [SerializeField]
    private BaseResourceUI m_ResourcePrefab;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        ProtectFromStealingEffect protectEffect = aCardEffect as ProtectFromStealingEffect;
        if (protectEffect == null)
        {
            return;
        }

        // Exactly one of the two containers is active after the call, whichever state an earlier
        // call left.
        if (protectEffect.ProtectOnCard)
        {
            m_CardProtectContainer.gameObject.SetActive(true);
            m_ResourceContainer.gameObject.SetActive(false);
        }
        else
        {
            m_CardProtectContainer.gameObject.SetActive(false);
            m_ResourceContainer.gameObject.SetActive(true);
            for (int i = 0; i < protectEffect.Resources.Count; i++)
            {
                // Icons receive only the resource type, with no amount. An empty resource list
                // leaves the resource container visible but empty.
                BaseResourceUI curResource = Instantiate(m_ResourcePrefab, m_ResourceContainer);
                curResource.SetResource(protectEffect.Resources[i].ResourceType);
            }
        }
    }
}
