/*
 * One selectable row of the copy-production screen. It shows a card's localized name and either
 * its effects or its actions, and on click it passes its card ID to the callback given in
 * Initialize. A row that cannot be copied gets a non-interactable button and a visible disabled
 * indicator.
 */
using System;
using System.Collections.Generic;
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CopyProductionElement : MonoBehaviour {

    public int CardID { get; private set; }

    [SerializeField]
    private CardEffectController m_CardEffectController;

    [SerializeField]
    private CardActionController m_CardActionController;

    [SerializeField]
    private TextMeshProUGUI m_TxtCardName;

    [SerializeField]
    private GameObject m_Highlight;

    [SerializeField]
    private GameObject m_DisabledIndicator;

    [SerializeField]
    private Button m_SelectionButton;

    private Action<int> m_Callback;

    public void Initialize(int aCardID, bool aIsCopyable, Action<int> aCallback = null) {
        var card = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardID);
        m_TxtCardName.text = card.GetLocalizedName(false);
        CardID = aCardID;
        m_Callback = aCallback;
        // The button state also serves as the eligibility flag that IsInteractable reads back.
        m_SelectionButton.interactable = aIsCopyable;
        m_DisabledIndicator.gameObject.SetActive(!aIsCopyable);
    }

    public void ConfigureEffects(List<TM_CardEffect> aCardEffects) {
        m_CardEffectController.ConfigureEffects(aCardEffects);
    }

    public void ConfigureActions(List<TM_CardAction> aCardActions) {
        m_CardActionController.ConfigureActions(aCardActions);
    }

    public void SetHighlight(bool aHighlight) {
        m_Highlight.SetActive(aHighlight);
    }

    public bool IsInteractable() {
        return m_SelectionButton.IsInteractable();
    }

    public void OnClick() {
        // When no callback was given, the click is ignored.
        if (m_Callback != null) {
            m_Callback(CardID);
        }
    }
}
