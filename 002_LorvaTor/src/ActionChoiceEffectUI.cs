/*
 * Renders an action choice effect as a row of sub-effect widgets separated by "or" markers. For
 * each choice, the effect type is looked up in the shared prefab data set, and the matching prefab
 * is instantiated, configured with that effect and moved under the container.
 */
using UnityEngine;

public class ActionChoiceEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private CardEffectUIDataSet m_CardEffectUIDataSet;

    [SerializeField]
    private GameObject m_OrPrefab;

    [SerializeField]
    private Transform m_Container;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        ActionChoiceEffect actChoiceEffect = aCardEffect as ActionChoiceEffect;
        if (actChoiceEffect == null)
        {
            return;
        }

        for (int i = 0; i < actChoiceEffect.ChoiceEffects.Count; i++)
        {
            TM_CardEffect curEffect = actChoiceEffect.ChoiceEffects[i];
            GameObject curPrefab = m_CardEffectUIDataSet.GetPrefabForCardEffect(curEffect.EffectType);
            if (curPrefab != null)
            {
                BaseCardEffectUI curEffectComp = Instantiate(curPrefab).GetComponent<BaseCardEffectUI>();
                curEffectComp.ConfigureCardEffectUI(curEffect);
                curEffectComp.gameObject.transform.SetParent(m_Container, false);
            }

            // An "or" marker follows every choice except the last, so three choices give widget,
            // or, widget, or, widget. The marker is added even when a choice had no prefab.
            if (i < actChoiceEffect.ChoiceEffects.Count - 1)
            {
                Instantiate(m_OrPrefab, m_Container);
            }
        }
    }
}
