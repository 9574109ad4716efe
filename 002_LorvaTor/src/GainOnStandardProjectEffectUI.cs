/*
 * Shows the localized standard projects title followed by one widget per gained effect. Each
 * widget is built from the prefab that the data set maps to its effect type.
 */
using UnityEngine;
using TMPro;
using LorvaTor.Localization;

public class GainOnStandardProjectEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private CardEffectUIDataSet m_CardEffectUIDataSet;

    [SerializeField]
    private GameObject m_GainedEffectsContainer;

    [SerializeField]
    private TextMeshProUGUI m_TxtStandardProjects;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        GainOnStandardProjectEffect gainOnStandardProjectEffect = aCardEffect as GainOnStandardProjectEffect;
        if (gainOnStandardProjectEffect == null)
        {
            return;
        }

        m_TxtStandardProjects.text = LocalizationInterface.GetLocalizedText("Board/standardprojects_title");

        for (int i = 0; i < gainOnStandardProjectEffect.GainedEffects.Count; i++)
        {
            TM_CardEffect curEffect = gainOnStandardProjectEffect.GainedEffects[i];
            GameObject curPrefab = m_CardEffectUIDataSet.GetPrefabForCardEffect(curEffect.EffectType);
            if (curPrefab != null)
            {
                // Effects with no mapped prefab are skipped. Each widget is configured before
                // being reparented with worldPositionStays false, so it keeps the prefab's local
                // layout values instead of its world position.
                BaseCardEffectUI curEffectComp = Instantiate(curPrefab).GetComponent<BaseCardEffectUI>();
                curEffectComp.ConfigureCardEffectUI(curEffect);
                curEffectComp.gameObject.transform.SetParent(m_GainedEffectsContainer.transform, false);
            }
        }
    }
}
