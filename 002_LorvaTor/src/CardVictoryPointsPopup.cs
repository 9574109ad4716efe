/*
 * Popup that takes a player's local ID and lists one element for each victory point effect in that
 * player's bank, keyed by card ID. Red effects are added with their own prefab only when the
 * player is the current player, and the same flag is passed to CalculateVictoryPoints for the
 * total. The empty message shows when both effect dictionaries are empty. Closing goes through the
 * HUD screen manager, and OnDisable clears the tray button's selected state.
 */
using LorvaTor;
using LorvaTor.ScreenModule;
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardVictoryPointsPopup : BaseScreen
{
    [Header("CardVictoryPointsPopup")]
    [SerializeField]
    private CardVictoryPointsElement m_CardVictoryPointsElementPrefab;
    [SerializeField]
    private CardVictoryPointsElement m_RedCardVictoryPointsElementPrefab;

    [SerializeField]
    private Transform m_CardInfoContainer;

    [SerializeField]
    private TextMeshProUGUI m_VictoryPointsQuantityText;
    [SerializeField]
    private GameObject NothingAvailableText;

    [SerializeField]
    private CardInfoTooltipPanel m_TooltipPanel;

    public override void InitInfo(object aInitInfo)
    {
        base.InitInfo(aInitInfo);

        // The init info must be a boxed int; any other type makes the cast throw.
        int playerLocalId = (int)aInitInfo;

        if(m_TooltipPanel != null)
        {
            // The shared tooltip starts hidden; each element receives it so it can show card info.
            m_TooltipPanel.gameObject.SetActive(false);
        }
        
        TM_PlayerBoardData data = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(playerLocalId);
        foreach (KeyValuePair<int, IncreaseVictoryPointEffect> idEffectPair in data.VictoryPointBank.VictoryPointEffects)
        {
            CardVictoryPointsElement obj = Instantiate(m_CardVictoryPointsElementPrefab, m_CardInfoContainer);
            obj.Initialize(idEffectPair.Key, playerLocalId, idEffectPair.Value, true, m_TooltipPanel);
        }

        // Only the current player sees red effects, and that flag also decides what the total
        // includes.
        bool isCurrentPlayer = playerLocalId == MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId;
        if (isCurrentPlayer)
        {
            foreach (KeyValuePair<int, IncreaseVictoryPointEffect> idEffectPair in data.VictoryPointBank.RedVictoryPointEffects)
            {
                CardVictoryPointsElement obj = Instantiate(m_RedCardVictoryPointsElementPrefab, m_CardInfoContainer);
                obj.Initialize(idEffectPair.Key, playerLocalId, idEffectPair.Value, true, m_TooltipPanel);
            }
        }

        m_VictoryPointsQuantityText.text = data.VictoryPointBank.CalculateVictoryPoints(isCurrentPlayer).ToString();
        // Both dictionaries are checked even when red effects are not listed for this player.
        NothingAvailableText.SetActive(data.VictoryPointBank.VictoryPointEffects.Count == 0 && data.VictoryPointBank.RedVictoryPointEffects.Count == 0);
    }

    protected void OnDisable()
    {
        // Clears the selected state of the tray button tied to this screen, whatever way the popup
        // is closed.
        MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.DisableSelectedStateForTogglePopupButton(ScreenEnumValue);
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
        MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(this);
    }
}
