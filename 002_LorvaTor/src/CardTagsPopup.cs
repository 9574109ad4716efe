/*
 * Popup that takes a player's local ID and shows two tag summaries: one for the player's tag bank,
 * and one for a bank built on the spot from the cards in the player's hand. Both go through
 * InitTagsUI, which creates one row per tag with a positive count and writes the total. Closing by
 * button or back goes through the HUD screen manager, and OnDisable clears the selected state of
 * the tray button that opened the popup.
 */
using System;
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class CardTagsPopup : BaseScreen
{
    [SerializeField]
    private CardTagElement CardTagElementPrefab;
    [SerializeField]
    private Transform CardInfoContainer;
    [SerializeField]
    private Transform m_HandCardInfoContainer;
    [SerializeField]
    private TextMeshProUGUI TotalTagQuantityText;
    [SerializeField]
    private TextMeshProUGUI m_TotalHandTagQuantityText;

    [SerializeField]
    private GameObject NoTagCollectedText;
    [SerializeField]
    private GameObject m_HandTagCountText;

    public override void InitInfo(object aInitInfo)
    {
        base.InitInfo(aInitInfo);
        // The init info must be a boxed int; any other type makes the cast throw.
        int playerLocalId = (int)aInitInfo;
        TM_PlayerBoardData data = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(playerLocalId);

        InitTagsUI(data.TagBank, CardInfoContainer, NoTagCollectedText, TotalTagQuantityText);

        //build the cards that are in the hand, and get the tags from them.
        TM_TagDataBank handTagsBank = new TM_TagDataBank();
        data.HandCards.ForEach((int cardId) =>
        {
            handTagsBank.AddTagsBasedOnCard(cardId);
        });
        InitTagsUI(handTagsBank, m_HandCardInfoContainer, m_HandTagCountText, m_TotalHandTagQuantityText);
    }

    private void InitTagsUI(TM_TagDataBank aTagBank, Transform aTagElementContainer, GameObject aTagCountText, TextMeshProUGUI aTotalTagQuantityText)
    {
        int total = 0;
        // Walks every ETagType value. Example: 2 Science and 1 Space tags give two rows and a
        // total of 3.
        foreach (ETagType tag in Enum.GetValues(typeof(ETagType)))
        {
            int quantity = aTagBank.GetTagQuantity(tag);
            
            // With a null container no rows are created, but the total is still summed.
            if (quantity > 0 && aTagElementContainer != null)
            {
                CardTagElement elem = Instantiate(CardTagElementPrefab, aTagElementContainer);
                elem.Initialize(tag, quantity, true);
            }
            total += quantity;
        }

        if (aTagCountText != null)
        {
            // The "no tags" text is shown only when the total is zero.
            aTagCountText.SetActive(total == 0);
        }

        if (aTotalTagQuantityText != null)
        {
            aTotalTagQuantityText.text = total.ToString();    
        }
        
    }

    protected void OnDisable()
    {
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
