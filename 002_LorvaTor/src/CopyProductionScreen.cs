/*
 * Popup that lists the cards whose production can be copied, lets the player highlight one, and
 * sends that card's ID to the caller on confirm. InitInfo builds one CopyProductionElement per
 * entry, highlights the first copyable one as the default and stores the callback. Clicking a row
 * moves the highlight, and OnConfirmClick reports the selection and hides the screen.
 */
using System;
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.ScreenModule;
using UnityEngine;

public class CopyProductionInitInfo {

    public HashSet<CopyProductionCardData> CopyCardProductionDataSet;
    public Action<int> Callback;
}

public class CopyProductionScreen : BaseScreen {

    [SerializeField]
    private CopyProductionElement m_CopyProductionPrefab;

    [SerializeField]
    private Transform m_Container;

    private List<CopyProductionElement> m_CopyProductionElements = new List<CopyProductionElement>();

    private int m_SelectedCard;

    private Action<int> m_Callback;

    public override bool OnBackButtonClick() {
        return true;
    }

    public override void InitInfo(object aInitInfo = null) {
        base.InitInfo(aInitInfo);

        var info = (CopyProductionInitInfo)aInitInfo;
        // Entries come from a HashSet, whose enumeration order is not guaranteed, so the row order
        // and the default pick follow that order.
        foreach (var aCopyCardProductionData in info.CopyCardProductionDataSet) {
            var element = Instantiate(m_CopyProductionPrefab, m_Container);
            element.Initialize(aCopyCardProductionData.CardId, aCopyCardProductionData.IsCopyable, OnElementSelect);
            // Effects take priority. Actions show only when there are no effects, and a card with
            // neither shows just its name.
            if (aCopyCardProductionData.CardEffects.Count > 0) {
                element.ConfigureEffects(aCopyCardProductionData.CardEffects);
            } else if (aCopyCardProductionData.CardActions.Count > 0) {
                element.ConfigureActions(aCopyCardProductionData.CardActions);
            }
            m_CopyProductionElements.Add(element);
        }

        HighlightFirstElement();

        m_Callback = info.Callback;
    }

    private void HighlightFirstElement() {
        // Requires at least one copyable row. The first interactable row becomes the default
        // selection, so confirming without clicking still returns a card.
        CopyProductionElement firstEligible = m_CopyProductionElements.Find(e => e.IsInteractable());
        m_SelectedCard = firstEligible.CardID;
        firstEligible.SetHighlight(true);
    }

    private void OnElementSelect(int aSelectedCard) {
        m_SelectedCard = aSelectedCard;

        // Only rows with the chosen card ID stay highlighted; every other row is cleared.
        for (int i = 0; i < m_CopyProductionElements.Count; i++) {
            if (m_CopyProductionElements[i].CardID == m_SelectedCard) {
                m_CopyProductionElements[i].SetHighlight(true);
            }
            else {
                m_CopyProductionElements[i].SetHighlight(false);
            }
        }
    }

    public void OnConfirmClick() {
        if (m_Callback != null) {
            // The callback runs before the screen hides.
            m_Callback(m_SelectedCard);
        }

        MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(this);
    }
}
