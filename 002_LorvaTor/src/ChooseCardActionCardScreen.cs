/*
 * Opens a screen that shows one card as a large preview in the ChooseCardAction state and lets the
 * player pick one of the given PlayerAction choices. The pick reaches the caller through the
 * Action<int> callback handed to ConfigureActionChoices.
 */
using System;
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.ScreenModule;
using UnityEngine;
using TMPro;

public class ChooseCardActionInitInfo {
    public int PlayerID;
    public int CardID;
    public List<PlayerAction> PlayerActionChoices;
    public Action<int> Callback;
}

public class ChooseCardActionCardScreen : BaseScreen {

    [Header("Prefab")]
    [SerializeField]
    private BigCardPreview m_PlayerCardPrefab;

    [Header("UI")]
    [SerializeField]
    private Transform m_CardContainer;

    public override void InitInfo(object aInfo) {
        base.InitInfo(aInfo);
        // aInfo must be a ChooseCardActionInitInfo; any other type makes this cast throw
        // InvalidCastException.
        var info = (ChooseCardActionInitInfo)aInfo;

        InitializeBigCardPreview(info.PlayerID, info.CardID, info.PlayerActionChoices, info.Callback);
    }

    private void InitializeBigCardPreview(int aPlayerID, int aCardID, List<PlayerAction> aPlayerActionChoices, Action<int> aCallback) {
        BigCardPreview cardPreview = Instantiate(m_PlayerCardPrefab, m_CardContainer);
        cardPreview.Initialize(aPlayerID, aCardID, null, ECardState.ChooseCardAction);
        cardPreview.ConfigureActionChoices(aPlayerActionChoices, aCallback);
    }

    public override void HideScreen() {
        // Hidden through the in-game HUD screen manager. The base HideScreen is not called.
        MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(this);
    }

}
