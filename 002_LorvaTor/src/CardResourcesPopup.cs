/*
 * Lists resources held on the player's cards, with one row per entry of ResourcesOnCards. The
 * summed quantity is shown as the total, and an empty-state text appears when that sum is zero.
 * Closing goes through the HUD screen manager, and disabling clears the tray toggle button's
 * selected state.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using LorvaTor.ScreenModule;

public class CardResourcesPopup : BaseScreen
{
    [SerializeField]
    private CardResourceElement CardResourceElementPrefab;

    [SerializeField]
    private Transform CardInfoContainer;

    [SerializeField]
    private TextMeshProUGUI m_TotalCardResourceQuantityText;

    [SerializeField]
    private CardInfoTooltipPanel m_TooltipPanel;

    [SerializeField]
    private GameObject NothingAvailableText;

    protected void OnDisable()
    {
        GameManager.Instance.Game.HUD.PlayerTray.DisableSelectedStateForTogglePopupButton(ScreenEnumValue);
    }

    public override void InitInfo(object aInitInfo)
    {
        base.InitInfo(aInitInfo);

        int playerId = (int)aInitInfo;
        TM_PlayerBoardData playerBoard = GameManager.Instance.Game.GameData.GetPlayerBoardData(playerId);

        int resourceCount = 0;

        foreach (KeyValuePair<int, Eppy.Tuple<EResourceType, int>> pair in playerBoard.ResourcesOnCards)
        {
            CardResourceElement cardResourceElementGo = Instantiate(CardResourceElementPrefab, CardInfoContainer);
            // Each row receives the entry key, its type-and-amount pair, null and the shared
            // tooltip panel.
            cardResourceElementGo.Initialize(pair.Key, pair.Value, null, m_TooltipPanel);

            // Example: entries holding 3 and 0 give a total of 3, and the zero entry still gets a
            // row.
            resourceCount += pair.Value.Item2;
        }

        // The check uses the summed amount, so entries that all hold 0 still show the empty text
        // beside their rows.
        NothingAvailableText.SetActive(resourceCount == 0);

        m_TotalCardResourceQuantityText.text = resourceCount.ToString();
    }

    public void OnCloseButtonClick()
    {
        HideScreen();
    }

    public override bool OnBackButtonClick()
    {
        HideScreen();
        return true;
    }

    public override void HideScreen()
    {
        GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(this, false);
    }
}
