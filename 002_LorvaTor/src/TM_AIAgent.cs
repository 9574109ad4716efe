/*
 * Bot controller for a TM_Player that reads game state through the GameManager singleton and
 * answers each decision request either through a callback or by raising the end-turn event. Action
 * choice first takes queued forced corporation actions, otherwise it scores every playable action
 * with GetAIPoints and takes the best through GetMostOptimalPlayerAction, which card keeping
 * reuses. Card keeping depends on AILevel: Easy picks at random, while Medium and Hard filter
 * cards by requirements and buy by score within a money-based budget. Plant conversion places
 * greenery tiles on the board temporarily so each pick is scored against the earlier ones, then
 * removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using LorvaTor.EltaVio;
using UnityEngine;
using Logger = LorvaTor.LoggerModule.Logger;

public class TM_AIAgent : AiAgent, ITerraformingMarsAgent
{
    public EAILevel AILevel { get; private set; }

    public bool HasToPass;

    /// <summary>
    /// Null when the owner is not a TM_Player; every method below dereferences it.
    /// </summary>
    private TM_Player m_Player => _Owner as TM_Player;

    public TM_AIAgent(Player aOwner) : base(aOwner)
    {
    }

    public void SelectAction(Action<PlayerAction> aCallback)
    {
        // With no actions left, the turn ends at once and aCallback is never invoked, so callers
        // must also listen for the end-turn event.
        if (m_Player.NbActionsLeft <= 0)
        {
            TM_Player.RaiseEndTurn(this, new EndTurnArgs
            {
                Player = m_Player
            });
            return;
        }

        TM_Game t_Game = MonoSingleton<GameManager>.Instance.Game;
        TM_GameInfo t_GameInfo = t_Game.GameInfo;
        // Also ends the turn when another local ID is allowed to play and this player has already
        // spent at least one action; a turn with no action spent yet goes on.
        if (t_GameInfo.UserAllowedToPlayLocalID != m_Player.LocalID && m_Player.NbActionsLeft < MonoSingleton<GameManager>.Instance.DataSet.MaxNbActionPerTurn)
        {
            TM_Player.RaiseEndTurn(this, new EndTurnArgs
            {
                Player = m_Player
            });
            return;
        }

        // Forced actions come off the board's queue and skip scoring, though GetAIValue is still
        // called on them.
        PlayerAction t_PlayerAction = GetForcedAction();
        if (t_PlayerAction == null)
        {
            t_PlayerAction = GetMostOptimalPlayerAction(GetActionsAllowedToPlay());
        }
        else
        {
            t_PlayerAction.GetAIValue();
        }

        // A null result, meaning nothing scored above the sentinel, or an end-turn action ends the
        // turn instead of calling back.
        if (t_PlayerAction == null || t_PlayerAction is EndTurnPlayerAction)
        {
            TM_Player.RaiseEndTurn(this, new EndTurnArgs
            {
                Player = m_Player
            });
            return;
        }

        aCallback.Invoke(t_PlayerAction);
    }

    /// <summary>
    /// Each call pops the first queued forced corporation action from this player's board, so the
    /// queue in shared game data shrinks by one per call.
    /// </summary>
    private PlayerAction GetForcedAction()
    {
        int t_PlayerID = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetLocalIDWithPlayer(m_Player);
        TM_PlayerBoardData t_PlayerBoard = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(t_PlayerID);
        if (t_PlayerBoard.ForcedCorporationActions.Count > 0)
        {
            PlayerAction t_Action = t_PlayerBoard.ForcedCorporationActions.First();
            t_PlayerBoard.ForcedCorporationActions.RemoveAt(0);
            return t_Action;
        }

        return null;
    }

    /// <summary>
    /// Returns a new filtered list, so callers may remove entries without touching the action bank.
    /// </summary>
    public List<PlayerAction> GetActionsAllowedToPlay()
    {
        List<PlayerAction> t_List = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(MonoSingleton<GameManager>.Instance.Game.GameInfo.GetLocalIDWithPlayer(m_Player)).PlayerActionBank.AvailableActions;
        return t_List.Where(pa => pa.CanPlayAction()).ToList();
    }

    public void SetAILevel(EAILevel aAiLevel)
    {
        AILevel = aAiLevel;
    }

    public void SelectCorporation(List<ECorporationType> aAvailableCorporations, Action<ECorporationType> aCallback)
    {
        TM_Game t_Game = MonoSingleton<GameManager>.Instance.Game;
        TM_PlayerBoardData t_PlayerBoard = t_Game.GameData.GetPlayerBoardData(m_Player.LocalID);

        // In a custom game with a preassigned corporation, the bot keeps that corporation and
        // draws nothing.
        if (t_Game.GameInfo.IsCustomGame && t_PlayerBoard.Corporation != ECorporationType.None)
        {
            aCallback.Invoke(t_PlayerBoard.Corporation);
            return;
        }
        // Removes Beginner from the caller's own list, not from a copy.
        aAvailableCorporations.Remove(ECorporationType.Beginner);
        RandomGeneratorService t_Service = MonoSingleton<GameManager>.Instance.Game.GetRandomGeneratorService();

        int t_BotIndex = t_Service.LocalRandom.Next(aAvailableCorporations.Count - 1);
        ECorporationType t_Type = aAvailableCorporations[t_BotIndex];

        aCallback?.Invoke(t_Type);
    }

    public void SelectCardsToKeep(List<int> aAvailableCards, Action<List<int>> aCallback)
    {
        List<int> t_ExtractedCardList = new List<int>();
        TM_Game t_Game = MonoSingleton<GameManager>.Instance.Game;
        switch (AILevel)
        {
            case EAILevel.Easy:
                RandomGeneratorService t_Service = t_Game.GetRandomGeneratorService();
                System.Random t_Rand = t_Service.LocalRandom;
                // Easy keeps a random count, e.g. 10 cards gives Next(1, 5), so 1 to 4 cards; each
                // pick is removed from aAvailableCards, so the caller's list shrinks and no card
                // is picked twice.
                int t_CardKeptCount = t_Rand.Next(1, aAvailableCards.Count / 2);
                for (int aI = 1; aI <= t_CardKeptCount; aI++)
                {
                    int t_Index = t_Rand.Next(0, aAvailableCards.Count - 1);
                    t_ExtractedCardList.Add(aAvailableCards[t_Index]);
                    aAvailableCards.RemoveAt(t_Index);
                }
                break;
            case EAILevel.Medium:
            case EAILevel.Hard:
                int t_PlayerID = t_Game.GameInfo.GetLocalIDWithPlayer(m_Player);
                TM_PlayerBoardData t_PlayerBoardData = t_Game.GameData.GetPlayerBoardData(t_PlayerID);
                // Wraps each card ID in a CardPlayerAction so cards get the same AI scoring as
                // board actions.
                List<PlayerAction> t_PlayerCardActions = aAvailableCards.Select(c => new CardPlayerAction(t_PlayerID, c)).Cast<PlayerAction>().ToList();
                // Walks backwards so RemoveAt does not shift entries that have not been checked
                // yet.
                for (int t_I = t_PlayerCardActions.Count - 1; t_I >= 0; t_I--)
                {
                    CardPlayerAction t_CardAction = (CardPlayerAction) t_PlayerCardActions[t_I];
                    if (!t_CardAction.CardData.CanFulfillRequirements())
                    {
                        t_PlayerCardActions.RemoveAt(t_I);
                    }
                }

                // Never buys more cards than passed the requirement filter or than the money-based
                // limit allows.
                int t_MaxPurchaseQuantity = Mathf.Min(t_PlayerCardActions.Count, EvaluateCardBuyingLimit());
                // Score threshold that starts at the player's CardMinimumValue and rises by 3 per
                // kept card, e.g. a minimum of 5 needs scores of at least 5, then 8, then 11.
                float t_PreviousCardValue = t_PlayerBoardData.PlayerDynamicValues.CardMinimumValue;

                while (t_ExtractedCardList.Count < t_MaxPurchaseQuantity)
                {
                    CardPlayerAction t_Action = (CardPlayerAction) GetMostOptimalPlayerAction(t_PlayerCardActions);
                    if (t_Action == null)
                    {
                        Debug.LogError("Action is null when only " + t_ExtractedCardList.Count + " with a maximum of " + t_MaxPurchaseQuantity + " to purchase.");
                        break;
                    }

                    // Removed from the candidates so the next pass picks the next-best card.
                    t_PlayerCardActions.Remove(t_Action);
                    
                    if (t_PreviousCardValue > t_Action.GetAIPoints())
                    {
                        break;
                    }
                    
                    t_ExtractedCardList.Add(t_Action.CardData.CardId);
                    t_PreviousCardValue += 3f;
                }

                break;
        }

        aCallback?.Invoke(t_ExtractedCardList);
    }

    /// <summary>
    /// Budget is megacredits plus bonuses, divided by 3 and then by 3 again; e.g. a Helion player
    /// with 20 megacredits and 4 heat gets 24 / 3 = 8, then 8 / 3 = 2 cards.
    /// </summary>
    private int EvaluateCardBuyingLimit()
    {
        int t_PlayerID = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetLocalIDWithPlayer(m_Player);
        TM_PlayerBoardData t_PlayerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(t_PlayerID);
        int t_Value = t_PlayerBoardData.ResourceBank[EResourceType.MegaCredit].Quantity;
        if (t_PlayerBoardData.Corporation == ECorporationType.Helion)
        {
            t_Value += t_PlayerBoardData.ResourceBank[EResourceType.Heat].Quantity;
        }

        // Having used card 7 adds one point of budget per placed city tile; card 13 adds 5 when
        // the player holds any steel.
        if (t_PlayerBoardData.UsedCards.Contains(7))
        {
            t_Value += MonoSingleton<GameManager>.Instance.Game.GameData.BoardData.GetPlacedTiles(GridTileTypeHelper.CityTileTypes).Count;
        }

        if (t_PlayerBoardData.UsedCards.Contains(13) && t_PlayerBoardData.ResourceBank[EResourceType.Steel].Quantity > 0)
        {
            t_Value += 5;
        }

        int t_PurchasedCardLimit = t_Value / 3;
        return t_PurchasedCardLimit / 3; // divide by three for 3 actions per turn
    }

    public void SelectPlantConversion(Action<List<int>> aCallback)
    {
        int t_PlayerID = m_Player.LocalID;
        // Integer division drops leftover plants, e.g. 17 plants at a cost of 8 allow 2
        // conversions.
        int t_GreeneryTileCost = MonoSingleton<GameManager>.Instance.Game.GetPlayerConversionCost(t_PlayerID, EResourceType.Plant);
        TM_PlayerBoardData t_BoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(t_PlayerID);
        int t_ConvertedGreeneryCount = t_BoardData.ResourceBank.Plant.Quantity / t_GreeneryTileCost;

        TM_GameBoardData t_BoardGameData = MonoSingleton<GameManager>.Instance.Game.GameData.BoardData;

        List<int> t_TileIDList = new List<int>();
        PlaceGreeneryTilePlayerAction t_DummyAction = new PlaceGreeneryTilePlayerAction(t_PlayerID);

        for (int aI = 0; aI < t_ConvertedGreeneryCount; aI++)
        {
            // Clearing the cached values makes the dummy action rescore against the tiles placed
            // in earlier passes.
            t_DummyAction.ResetAllCachedValues(true);
            float t_OptimalPoint = t_DummyAction.GetAIPoints();
            // Stops early once no placement has a positive value, so fewer tiles than plants allow
            // may be returned.
            if (t_OptimalPoint <= 0)
            {
                break;
            }

            int t_TileID = t_DummyAction.GetActionEvent().TilePlacement.TileID;
            TM_GridSlotTileData t_SlotTileData = t_BoardGameData.GetGridElementByID(t_TileID);
            // Placed on the shared board so the next scoring pass sees this slot taken; the loop
            // below removes it again.
            t_SlotTileData.PlaceTile(new TM_GridTileData(EGridTileType.Greenery, t_PlayerID));
            t_TileIDList.Add(t_TileID);
        }

        // Remove the tiles because only the greenery placement commands should trigger dynamic value changes
        for (int aI = 0; aI < t_TileIDList.Count; aI++)
        {
            int t_TileID = t_TileIDList[aI];
            TM_GridSlotTileData t_SlotTileData = t_BoardGameData.GetGridElementByID(t_TileID);
            t_SlotTileData.RemoveTile();
        }

        // The callback receives the chosen tile IDs in pick order, with the board back in its
        // prior state.
        aCallback?.Invoke(t_TileIDList);
    }

    public void HandleLastPlantConversion() { }

    public void SelectDraftCard(DraftCardEvent aDraftCardEvent, int aCardCountToSelect)
    {
        HashSet<int> t_AvailableCardIDList = aDraftCardEvent.AvailableCards;
        HashSet<int> t_SelectedCardList = aDraftCardEvent.SelectedCards;
        string t_AssertText = string.Format("The amount of available cards ({0}) is lower than the required amount of cards to select ({1})!", t_AvailableCardIDList.Count, aCardCountToSelect);

        TM_Game t_Game = MonoSingleton<GameManager>.Instance.Game;

        while (aDraftCardEvent.TurnSelectedCards.Count < aCardCountToSelect)
        {
            RandomGeneratorService t_RandomGeneratorService = MonoSingleton<GameManager>.Instance.Game.GetRandomGeneratorService();
            int t_SelectedCardIndex = t_RandomGeneratorService.LocalRandom.Next(t_AvailableCardIDList.Count - 1);
            // ElementAt picks by position in the set's enumeration order; an ID already in
            // SelectedCards leaves that set unchanged.
            int t_SelectedCard = t_AvailableCardIDList.ElementAt(t_SelectedCardIndex);
            t_SelectedCardList.Add(t_SelectedCard);
        }
    }

    /// <summary>
    /// Scores each action once, logs every score, then returns the action with the strictly highest
    /// score, so a tie keeps the first one seen. Equal actions in the input collapse into one
    /// dictionary key, which is why the logged count can be lower than the input count.
    /// </summary>
    public static PlayerAction GetMostOptimalPlayerAction(List<PlayerAction> aPlayerActions)
    {
        Dictionary<PlayerAction, float> t_PlayerActions = new Dictionary<PlayerAction, float>();

        foreach (PlayerAction t_Action in aPlayerActions)
        {
            t_PlayerActions[t_Action] = t_Action.GetAIPoints();
        }

        Logger.Log("Total of " + t_PlayerActions.Count + " actions can be played (out of " + aPlayerActions.Count + " available actions)", ELogType.AI);
        foreach (KeyValuePair<PlayerAction, float> t_PlayerAction in t_PlayerActions)
        {
            Logger.Log("     - " + t_PlayerAction.Key.GetActionNameInfo() + " has " + t_PlayerAction.Value + " points)", ELogType.AI);
        }

        // Sentinel score of -1000: an action scoring -1000 or less is never chosen, and an empty
        // list returns null.
        KeyValuePair<PlayerAction, float> t_OptimalAction = new KeyValuePair<PlayerAction, float>(null, -1000);
        foreach (KeyValuePair<PlayerAction, float> t_Action in t_PlayerActions)
        {
            if (t_Action.Value > t_OptimalAction.Value)
            {
                t_OptimalAction = t_Action;
            }
        }

        return t_OptimalAction.Key;
    }
}
