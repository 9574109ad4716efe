/*
 * Lists the player's effects. It adds one row for the corporation when the corporation has
 * effects, then one row per used card that is green and has passive effects. The shown count adds
 * the card rows to the corporation effects not flagged IgnoreEffectInCount.
 */
using System.Collections.Generic;
using UnityEngine;
using LorvaTor.ScreenModule;

public class CardEffectsPopup : BaseCardCollectionInfoPopup
{
    public override void InitInfo(object aInitInfo)
    {
        int playerId = (int)aInitInfo;
        TM_PlayerBoardData playerBoard = GameManager.Instance.Game.GameData.GetPlayerBoardData(playerId);
        
        TM_CorporationDataInfo corporationData = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(playerBoard.Corporation);
        if (corporationData.Effects.Count > 0)
        {
            // The corporation row skips Initialize and only receives the corporation's effect
            // list.
            CardEffectElement corporationEffectElement = Instantiate(CardInfoElementPrefab, CardInfoContainer.transform) as CardEffectElement;
            corporationEffectElement.ConfigureCorporationEffects(corporationData.CorporationType, corporationData.Effects);
        }

        List<int> cardCollection = GetCardCollection(playerId);
        
        for (int i = 0; i < cardCollection.Count; i++)
        {
            var cardInfoElement = Instantiate(CardInfoElementPrefab, CardInfoContainer.transform);
            // Effect rows get no cost-decrease controller.
            cardInfoElement.Initialize(cardCollection[i], playerId, TooltipPanel, null);
        }
             
        if (NothingAvailableText != null)
        {
            // The empty text uses raw counts, so even a corporation effect flagged
            // IgnoreEffectInCount hides it.
            NothingAvailableText.SetActive(corporationData.Effects.Count + cardCollection.Count == 0);
        }

        // Example: 3 matching cards and a corporation with 2 effects, one of them flagged
        // IgnoreEffectInCount, show 4.
        int totalEffectCount = cardCollection.Count;
        for (int i = 0; i < corporationData.Effects.Count; i++)
        {
            if(corporationData.Effects[i].IgnoreEffectInCount == false)
            {
                ++totalEffectCount;
            }
        }

        CardInfoQuantity.text = totalEffectCount.ToString();
    }

    protected override bool ShouldDisplayCardInCollection(int aCardId, int aPlayerID)
    {
        TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardId);
        return cardData.Color == ECardColor.Green && cardData.PassiveEffects.Count > 0;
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
