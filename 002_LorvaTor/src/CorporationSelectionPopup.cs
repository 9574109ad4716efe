/*
 * Popup where the local player picks a corporation from a list of options. InitInfo expects an
 * object array holding the list of ECorporationType options at index 0 and the choice callback at
 * index 1. It creates one CorporationCard per option and keeps the callback. Picking a card ends
 * the selection at once, except that choosing None outside the tutorial first asks for
 * confirmation. Ending reports the choice, returns to the card selection screen if that was the
 * last one shown, and hides the popup.
 */
using System;
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class CorporationSelectionPopup : BaseScreen {

    [Header("Corporation Setup")]
    [SerializeField]
    private RectTransform m_Container;

    [SerializeField]
    private GameObject m_CorporateCardPrefab;

    [SerializeField]
    private TextMeshProUGUI m_ButtonText;

    private Action<ECorporationType> m_ChoiceCallback;

    private ECorporationType m_SelectedCorporation;

    public List<CorporationCard> CorporationCards { get; private set; }

    #region Initialization

    public override void InitInfo(object aInitInfo) {
        base.InitInfo(aInitInfo);

        object[] multipleInitInfos = aInitInfo as object[];

        // Online games use the connected account's player ID. Offline games use the current local
        // player's ID.
        int playerId = MonoSingleton<GameManager>.Instance.Game.GameInfo.IsOnline
                            ? TM_NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.id
                            : MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId;

        var player = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(playerId);
        var agent = player.Agent as TM_HumanAgent;

        var possibleCorporations = multipleInitInfos[0] as List<ECorporationType>;
        CorporationCards = new List<CorporationCard>();

        for (int i = 0; i < possibleCorporations.Count; ++i) {
            // The None option is left out when the agent already holds a selected corporation ID
            // other than -1 or 0.
            if (agent.SelectedCorporationID != -1 && agent.SelectedCorporationID != 0 && possibleCorporations[i] == ECorporationType.None) {
                continue;
            }

            GameObject corporationCardrObject = Instantiate(m_CorporateCardPrefab, m_Container);
            CorporationCard corporationCard = corporationCardrObject.GetComponent<CorporationCard>();

            corporationCard.Initialize(possibleCorporations[i], OnCorporationCardSelect);
            CorporationCards.Add(corporationCard);
        }

        // Uses an as-cast, so a value of another type leaves the callback null and the choice is
        // then not reported.
        m_ChoiceCallback = multipleInitInfos[1] as Action<ECorporationType>;
    }

    private void OnCorporationCardSelect(ECorporationType aCorporationType) {
        m_SelectedCorporation = aCorporationType;
        // Selecting a card goes straight to the confirm logic; there is no separate confirm step.
        SelectCorporationHandler();
    }

    #endregion

    #region Events

    public override bool OnBackButtonClick() {
        return true;
    }

    private void EndCorporationSelection() {
        if (m_ChoiceCallback != null) {
            // The choice is reported before any screen change.
            m_ChoiceCallback(m_SelectedCorporation);
        }

        if (MonoSingleton<ScreenManager>.Instance.IsLastShowedScreenFromStack(EScreen.CardSelectionScreen)) {
            MonoSingleton<ScreenManager>.Instance.ShowLastScreen();
        }

        MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(this, true);
    }

    #endregion

    #region Click

    public void SelectCorporationHandler() {
        // Example: picking None with no tutorial running shows a yes/no popup and ends only on
        // Yes. Any other corporation, or None during the tutorial, ends the selection at once.
        if (m_SelectedCorporation == ECorporationType.None && !TM_TutorialManager.Instance.IsTutorialActive()) {
            var popupInfo = new GenericPopupInfo();
            popupInfo.YesButtonCallback = () => { EndCorporationSelection(); };
            TM_GenericPopup.ShowOptionnal(EGenericPopupPreset.YesNo, string.Empty, LocalizationInterface.GetLocalizedText("GameMessage/BeginnerCorpConfirm"), popupInfo);
        }
        else {
            EndCorporationSelection();
        }
    }

    #endregion

}
