/*
 * Fills an effect area with one UI element per card effect, using prefabs looked up by effect
 * type. Most effects get their own instance, parented straight into the container. Every
 * increase-resource effect flagged as production instead goes into one shared instance, created on
 * first use. That shared element is parented only after the loop, so it comes after the separately
 * created elements. A final forced layout rebuild makes the sizes correct in the same frame.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;

public class CardEffectController : MonoBehaviour
{
    [Header("Effect Container")]
    [SerializeField]
    private Transform m_EffectContainer;

    [SerializeField]
    private RectTransform m_LayoutGroup;

    [Header("General Prefabs")]
    [SerializeField]
    private GameObject m_EllipsisPrefab;

    [Header("Effects")]
    [SerializeField]
    private CardEffectUIDataSet m_CardEffectUIDataSet;

    #region Internal Var
    private int m_NumObjectsInstantiated = 0;
    private GameObject m_IncreaseResourceUIContainer;
    private GameObject m_IncreaseResourceProductionUIContainer;
    #endregion

    public void ConfigureEffects(List<TM_CardEffect> aCardEffects)
    {
        for (int i = 0; i < aCardEffects.Count; i++)
        {
            if (aCardEffects[i].EffectType == ECardEffect.IncreaseResource)
            {
                // The cast is taken to succeed whenever the effect type is IncreaseResource.
                IncreaseResourceEffect effect = aCardEffects[i] as IncreaseResourceEffect;

                if (effect.IsResourceProduction == true)
                {
                    ConfigureIncreaseResourceProductionEffect(aCardEffects[i]);
                }
                else
                {
                    ConfigureBaseEffect(aCardEffects[i]);
                }
            }
            else
            {
                ConfigureBaseEffect(aCardEffects[i]);
            }
        }
        
        // SetParent appends it as the last child, so the grouped production element sits after the
        // others.
        if (m_IncreaseResourceProductionUIContainer != null)
        {
            m_IncreaseResourceProductionUIContainer.transform.SetParent(m_EffectContainer, false);
        }
        
        if (m_IncreaseResourceUIContainer != null)
        {
            m_IncreaseResourceUIContainer.transform.SetParent(m_EffectContainer, false);
        }

        // The layout group is optional; when unassigned, the layout is left to rebuild on its own.
        if (m_LayoutGroup != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_LayoutGroup);
        }
    }

    /// <summary>
    /// A type with no prefab only logs a warning, so one unknown effect doesn't stop the rest from
    /// being shown.
    /// </summary>
    private void ConfigureBaseEffect(TM_CardEffect aCardEffect)
    {
        var prefab = m_CardEffectUIDataSet.GetPrefabForCardEffect(aCardEffect.EffectType);
        if (prefab != null)
        {
            var prefabGo = Instantiate(m_CardEffectUIDataSet.GetPrefabForCardEffect(aCardEffect.EffectType), m_EffectContainer);
            
            var cardEffectUI = prefabGo.GetComponent<BaseCardEffectUI>();
            cardEffectUI.ConfigureCardEffectUI(aCardEffect);

            m_NumObjectsInstantiated++;

            var prefabTransform = prefabGo.GetComponent<RectTransform>();
            // This element is rebuilt at once so its size is known before the container layout is
            // rebuilt.
            LayoutRebuilder.ForceRebuildLayoutImmediate(prefabTransform);
        }
        else
        {
            Debug.LogWarning("Missing Effect Prefab: " + aCardEffect.EffectType);
        }
    }
    
    private void ConfigureIncreaseResourceProductionEffect(TM_CardEffect aCardEffect)
    {
        // The element is created without a parent and kept in the field, so production effects in
        // this call and any later call reuse it. ConfigureCardEffectUI is called on it once per
        // effect.
        var containerGo = m_IncreaseResourceProductionUIContainer != null ? m_IncreaseResourceProductionUIContainer : Instantiate(m_CardEffectUIDataSet.GetPrefabForCardEffect(ECardEffect.IncreaseResource));
        if (m_IncreaseResourceProductionUIContainer == null)
        {
            m_IncreaseResourceProductionUIContainer = containerGo;
        }

        var cardEffectUI = containerGo.GetComponent<BaseCardEffectUI>();

        cardEffectUI.ConfigureCardEffectUI(aCardEffect);

        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(cardEffectUI.GetComponent<RectTransform>());

        m_NumObjectsInstantiated++;
    }

}
