/*
 * Builds a card's victory-point visuals. Each effect picks a prefab by its VPEffect type from the
 * data set, is instantiated under the container, configures itself, and is tracked so Cleanup can
 * destroy it.
 */
using System.Collections.Generic;
using UnityEngine;

public class VictoryPointController : MonoBehaviour
{
    [Header("VP Container")]
    [SerializeField]
    private Transform m_VPContainer;

    [Header("Victory Point Effects")]
    [SerializeField]
    private VPEffectUIDataSet m_VPEffectUIDataSet;

    private List<GameObject> m_InstantiatedVPEffects = new List<GameObject>();

    #region Public Methods

    public void ConfigureVPEffects(List<IncreaseVictoryPointEffect> aVPEffects)
    {
        for (int i = 0; i < aVPEffects.Count; i++)
        {
            ConfigureBaseVPEffect(aVPEffects[i]);
        }
    }

    public void ConfigureBaseVPEffect(IncreaseVictoryPointEffect aVPEffect)
    {
        GameObject vpEffect = m_VPEffectUIDataSet.GetPrefabByVPEffect(aVPEffect.VPEffect);

        if (vpEffect != null)
        {
            var instanceVPEffect = Instantiate(vpEffect, m_VPContainer);
            var vpEffectUI = instanceVPEffect.GetComponent<BaseVictoryPointEffectUI>();
            vpEffectUI.ConfigureVPEffectUI(aVPEffect);

            // Rebuilds the new instance's layout at once, so its size is correct this frame before
            // the container lays it out.
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(instanceVPEffect.GetComponent<RectTransform>());

            m_InstantiatedVPEffects.Add(instanceVPEffect);
        }
        else
        {
            // A missing prefab is only logged and never tracked.
            Debug.LogWarning("Missing VP Effect Prefab: " + aVPEffect.VPEffect);
        }
    }

    public void Cleanup()
    {
        // Unity defers each Destroy until the end of the current frame.
        for(int i = 0; i < m_InstantiatedVPEffects.Count; i++)
        {
            Destroy(m_InstantiatedVPEffects[i]);
        }
    }
    #endregion
}
