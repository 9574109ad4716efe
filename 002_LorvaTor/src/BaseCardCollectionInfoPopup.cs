/*
 * Fills a popup with one element per card of a player. InitInfo unboxes the player id and asks
 * GetCardCollection for card ids. It instantiates the element prefab for each id under the
 * container and hands each element the shared tooltip panel and cost-decrease controller. It then
 * sets the empty-state text and the count. Subclasses choose the cards through
 * ShouldDisplayCardInCollection or by overriding GetCardCollection.
 */
using System.Collections.Generic;
using UnityEngine;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine.UI;

public abstract class BaseCardCollectionInfoPopup : BaseScreen
{
    [SerializeField]
    protected BaseCardInfoElement CardInfoElementPrefab;
    [SerializeField]
    protected GameObject CardInfoContainer;
    [SerializeField]
    protected TextMeshProUGUI CardInfoQuantity;
    [SerializeField]
    protected CardInfoTooltipPanel TooltipPanel;
    [SerializeField]
    protected GameObject NothingAvailableText;

    [Header("Decrease Cost Panel")]
    [SerializeField]
    protected CardCostDecreaseController DecreaseCostController;

    /// <summary>
    /// Clears the selected look of this screen's toggle button in the player tray whenever the
    /// popup is disabled.
    /// </summary>
    protected void OnDisable()
    {
        GameManager.Instance.Game.HUD.PlayerTray.DisableSelectedStateForTogglePopupButton(ScreenEnumValue);
    }

    public override void InitInfo(object aInitInfo)
    {
        base.InitInfo(aInitInfo);

        // aInitInfo must be a boxed int; any other type makes this unboxing throw
        // InvalidCastException.
        int playerId = (int)aInitInfo;
        List<int> cardCollection = GetCardCollection(playerId);

        for (int i = 0; i < cardCollection.Count; i++)
        {
            var cardInfoElement = Instantiate(CardInfoElementPrefab, CardInfoContainer.transform);
            cardInfoElement.Initialize(cardCollection[i], playerId, TooltipPanel, DecreaseCostController);
        }

        if (NothingAvailableText != null)
        {
            NothingAvailableText.SetActive(cardCollection.Count == 0);
        }

        CardInfoQuantity.text = cardCollection.Count.ToString();
    }

    protected abstract bool ShouldDisplayCardInCollection(int aCardId, int aPlayerID);

    /// <summary>
    /// FindAll keeps the order of UsedCards and returns a new list, so the board's own list is not
    /// filtered in place. Example: used cards 4, 9, 15 with only 9 accepted yields [9].
    /// </summary>
    protected virtual List<int> GetCardCollection(int aPlayerLocalId)
    {
        List<int> cardCollection = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerLocalId).UsedCards;
        return cardCollection.FindAll(x => ShouldDisplayCardInCollection(x, aPlayerLocalId));
    }
}
