/*
 * Shows one card as a large preview where the player picks how much of one resource to convert.
 * The amount offered comes from the player's board data: the stored quantity, or the production
 * quantity when IsProd is set. The picked value returns through the callback.
 */
using System;
using LorvaTor;
using LorvaTor.ScreenModule;
using UnityEngine;

public class ChooseResourceToConvertInitInfo {
    public int PlayerID;
    public int CardID;
    public EResourceType ResourceToConvert;
    public bool IsProd;
    public Action<int> Callback;
}

public class ChooseResourceToConvertCardScreen : BaseScreen {

    [Header("Prefab")]
    [SerializeField]
    private BigCardPreview m_PlayerCardPrefab;

    [Header("UI")]
    [SerializeField]
    private Transform m_CardContainer;

    public override void InitInfo(object aInfo) {
        base.InitInfo(aInfo);
        // aInfo must be a ChooseResourceToConvertInitInfo; any other type makes the cast throw.
        var info = (ChooseResourceToConvertInitInfo)aInfo;

        InitializeBigCardPreview(info.PlayerID, info.CardID, info.ResourceToConvert, info.IsProd, info.Callback);
    }

    private void InitializeBigCardPreview(int aPlayerID, int aCardID, EResourceType aResourceToConvert, bool aIsProd, Action<int> aCallback) {
        var boardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
        // Indexes ResourceBank by resource type, so that type must be present in this player's
        // bank.
        var resourceData = boardData.ResourceBank[aResourceToConvert];

        int resourceCount = 0;
        // Example: with Quantity 7 and ProductionQuantity 2, IsProd true passes 2 to the resource
        // controller and false passes 7.
        if (aIsProd) {
            resourceCount = resourceData.ProductionQuantity;
        }
        else {
            resourceCount = resourceData.Quantity;
        }

        BigCardPreview cardPreview = Instantiate(m_PlayerCardPrefab, m_CardContainer);
        cardPreview.Initialize(aPlayerID, aCardID, null, ECardState.ChooseResourceToConvert);
        cardPreview.ConfigureResourceController(aResourceToConvert, resourceCount, aCallback);
    }

    public override void HideScreen() {
        MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(this);
    }

}
