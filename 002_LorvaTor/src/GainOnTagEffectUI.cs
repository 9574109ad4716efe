/*
 * Shows a gain-on-tag effect in one of two layouts, normal or reversed. Each layout has its own
 * tag area, count label and effect controller. The effect's ReverseOrderInUI flag switches one set
 * of components on and the other off. The shared helper then fills the active set with the gained
 * effects, the required tag count and one tag icon per required tag.
 */
using System;
using UnityEngine;
using LorvaTor;
using TMPro;

public class GainOnTagEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private CardEffectUIDataSet m_CardEffectUIDataSet;

    [SerializeField]
    private CardEffectController m_CardEffectController;

    [SerializeField]
    private GameObject m_GainedEffectComponent;

    [SerializeField]
    private TextMeshProUGUI m_TxtNumTags;

    [SerializeField]
    private GameObject m_TagComponent;

    [SerializeField]
    private GameObject m_ColonComponent;

    [SerializeField]
    private GameObject m_CardTagPrefab;

    [SerializeField]
    private BaseResourceUI m_ResourcePrefab;

    [Header("Reverse Order Components")]
    [SerializeField]
    private GameObject m_GainedEffectComponentReverse;

    [SerializeField]
    private CardEffectController m_CardEffectControllerReverse;

    [SerializeField]
    private TextMeshProUGUI m_TxtNumTagsReverse;

    [SerializeField]
    private GameObject m_TagComponentReverse;

    [SerializeField]
    private GameObject m_SlashComponent;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        GainOnTagEffect gainOnTagEffect = aCardEffect as GainOnTagEffect;
        if (gainOnTagEffect == null)
        {
            return;
        }

        // A colon separates the normal layout and a slash the reversed one. All eight objects are
        // set on every call, so nothing from the other layout stays visible.
        m_TagComponent.SetActive(!gainOnTagEffect.ReverseOrderInUI);
        m_GainedEffectComponent.SetActive(!gainOnTagEffect.ReverseOrderInUI);
        m_ColonComponent.SetActive(!gainOnTagEffect.ReverseOrderInUI);
        m_TxtNumTags.gameObject.SetActive(!gainOnTagEffect.ReverseOrderInUI);

        m_TagComponentReverse.SetActive(gainOnTagEffect.ReverseOrderInUI);
        m_GainedEffectComponentReverse.SetActive(gainOnTagEffect.ReverseOrderInUI);
        m_SlashComponent.SetActive(gainOnTagEffect.ReverseOrderInUI);
        m_TxtNumTagsReverse.gameObject.SetActive(gainOnTagEffect.ReverseOrderInUI);

        if (gainOnTagEffect.ReverseOrderInUI)
        {
            ConfigureGainOnTag(gainOnTagEffect, m_CardEffectControllerReverse, m_TagComponentReverse, m_TxtNumTagsReverse);
        }
        else
        {
            ConfigureGainOnTag(gainOnTagEffect, m_CardEffectController, m_TagComponent, m_TxtNumTags);
        }
    }

    private void ConfigureGainOnTag(GainOnTagEffect aGainOnTagEffect, CardEffectController aCardEffectController, GameObject aTagComponent, TextMeshProUGUI aTextTagsRequired)
    {
        // An empty gained-effects list leaves the controller unconfigured.
        if (aGainOnTagEffect.GainedEffects.Count > 0)
        {
            aCardEffectController.ConfigureEffects(aGainOnTagEffect.GainedEffects);
        }

        // The count label shows only for a requirement of 2 or more; a requirement of 1 or less
        // hides it.
        if (aGainOnTagEffect.AmountRequired > 1)
        {
            aTextTagsRequired.text = aGainOnTagEffect.AmountRequired.ToString();
        }
        else
        {
            aTextTagsRequired.gameObject.SetActive(false);
        }

        // Walks every ETagType value and spawns an icon for each one that HasOffsetFlag reports in
        // RequiredTags, so the icons appear in enum order.
        Array tagTypes = Enum.GetValues(typeof(ETagType));
        for (int i = 0; i < tagTypes.Length; i++)
        {
            ETagType curTag = (ETagType)tagTypes.GetValue(i);

            if (aGainOnTagEffect.RequiredTags.HasOffsetFlag(curTag))
            {
                GameObject curCardTag = Instantiate(m_CardTagPrefab, aTagComponent.transform);
                CardTagUI cardTag = curCardTag.GetComponent<CardTagUI>();
                cardTag.SetTag(curTag);
                // Any target other than Self gets a red outline on the tag.
                cardTag.ShowRedOutline(!(aGainOnTagEffect.Target == ECardTarget.Self));
            }
        }
    }
}
