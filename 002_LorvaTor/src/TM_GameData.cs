/*
 * Holds the full game state: counters and costs, three global parameters, the board, awards,
 * milestones, one board per player, and the card and corporation decks. It is built either from a
 * data set plus player IDs or as a deep copy through Copy. Decks are stacks whose top is the next
 * card drawn, and all shuffles use the random generator service's SynchronizedRandom. When a draw
 * or peek asks for more cards than the deck holds, the discard pile is first shuffled in beneath
 * the remaining cards.
 */
using System;
using System.Collections.Generic;
using LorvaTor.LoggerModule;
using UnityEngine;
using System.Linq;
using Logger = LorvaTor.LoggerModule.Logger;

[Serializable]
public class TM_GameData : BaseData
{
	public int GenerationLevel;
	public int MCreditEarnedPerAdjacentWaterTile;
	public int CardPurchaseCost;
	public int SellPatentCost;

	public TM_GlobalParameterData OceanLevel;
	public TM_GlobalParameterData OxygenLevel;
	public TM_GlobalParameterData TemperatureLevel;

	public TM_GameBoardData BoardData;
	public TM_AwardsData AwardsData;
	public TM_MilestonesData MilestonesData;
	/// <summary>
	/// Keyed by each player's local ID, as passed to InitializeAllPlayerDatas.
	/// </summary>
	public Dictionary<int, TM_PlayerBoardData> PlayerBoardData;

    public Stack<int> ActionCardsDeck = new Stack<int>();
    public Stack<ECorporationType> Corporations = new Stack<ECorporationType>();
    /// <summary>
    /// Cards wait here until RebuildFromDiscard moves them back under the deck.
    /// </summary>
    public List<int> DiscardedCards = new List<int>();

	/// <summary>
	/// Raised by IncrementGenerationLevel with the new level.
	/// </summary>
	public event Action<int> OnGenerationLevelChanged;

	/// <summary>
	/// Creates only the empty player dictionary and leaves every other reference null; Copy fills
	/// them in.
	/// </summary>
	public TM_GameData()
    {
        PlayerBoardData = new Dictionary<int, TM_PlayerBoardData>();
    }

	public TM_GameData(TM_GameDataSet aDataSet, List<int> aPlayersLocalIDs)
	{
		Logger.Log($"Creating {nameof(TM_GameData)}", ELogType.DataInitialization);

		SellPatentCost = aDataSet.InitializationDataSet.SellPatentCost;
		CardPurchaseCost = aDataSet.InitializationDataSet.CardPurchaseCost;

		GenerationLevel = aDataSet.InitialGenerationLevel;
		MCreditEarnedPerAdjacentWaterTile = aDataSet.MCreditEarnedPerAdjacentWaterTile;

		OceanLevel = new TM_GlobalParameterData(EGlobalParameter.OceanLevel, aDataSet.OceanData);
		OxygenLevel = new TM_GlobalParameterData(EGlobalParameter.OxygenLevel, aDataSet.OxygenData);
		TemperatureLevel = new TM_GlobalParameterData(EGlobalParameter.TemperatureLevel, aDataSet.TemperatureData);

		BoardData = new TM_GameBoardData(aDataSet.BoardDataSet);
		// The number of awards and milestones comes from the length of their cost lists.
		AwardsData = new TM_AwardsData(
            aDataSet.AchievementsDataInfo.AwardCosts.Count, 
            aDataSet.AchievementsDataInfo.FirstAwardScoreValue, 
            aDataSet.AchievementsDataInfo.SecondAwardScoreValue);
        MilestonesData = new TM_MilestonesData(
            aDataSet.AchievementsDataInfo.MilestoneCosts.Count, 
            aDataSet.AchievementsDataInfo.MilestoneScoreValue, 
            aDataSet.AchievementsDataInfo.MilestonesRequirements);

		InitializeAllPlayerDatas(aDataSet.ProductionLimits, aPlayersLocalIDs);
	}

    protected override BaseData Copy() {
        TM_GameData copy = new TM_GameData();
        // Builds a fresh instance and fills it from this one through the public Copy overload.
        copy.Copy(this);

        return copy;
    }

    public void Copy(TM_GameData aSource) {
        GenerationLevel = aSource.GenerationLevel;
        MCreditEarnedPerAdjacentWaterTile = aSource.MCreditEarnedPerAdjacentWaterTile;
        CardPurchaseCost = aSource.CardPurchaseCost;
        SellPatentCost = aSource.SellPatentCost;
        OceanLevel = aSource.OceanLevel.Copy<TM_GlobalParameterData>();
        OxygenLevel = aSource.OxygenLevel.Copy<TM_GlobalParameterData>();
        TemperatureLevel = aSource.TemperatureLevel.Copy<TM_GlobalParameterData>();
        BoardData = aSource.BoardData.Copy<TM_GameBoardData>();
        AwardsData = aSource.AwardsData.Copy<TM_AwardsData>();
        MilestonesData = aSource.MilestonesData.Copy<TM_MilestonesData>();

        ActionCardsDeck = aSource.ActionCardsDeck.Clone();
        Corporations = aSource.Corporations.Clone();
        DiscardedCards = new List<int>(aSource.DiscardedCards);

        // Each player board is deep copied under the same key.
        PlayerBoardData = new Dictionary<int, TM_PlayerBoardData>(aSource.PlayerBoardData.Count);
        foreach (KeyValuePair<int, TM_PlayerBoardData> keyValuePair in aSource.PlayerBoardData) {
            PlayerBoardData[keyValuePair.Key] = keyValuePair.Value.Copy<TM_PlayerBoardData>();
        }

        // Delegates are immutable, so this shares the source's current handlers. Later
        // subscriptions on either object do not reach the other.
        OnGenerationLevelChanged = aSource.OnGenerationLevelChanged;
    }

    public TM_GlobalParameterData GetGlobalParameterData(EGlobalParameter aGlobalParameterType)
	{
		switch(aGlobalParameterType)
		{
			case EGlobalParameter.TemperatureLevel:
				return TemperatureLevel;
			case EGlobalParameter.OxygenLevel:
				return OxygenLevel;
			case EGlobalParameter.OceanLevel:
				return OceanLevel;
			// Any other parameter type is logged as an error and null is returned.
			default:
				Debug.LogError(string.Concat("Global parameter of type " + aGlobalParameterType.ToString() + " is not handled in function GetGlobalParameterData of " + nameof(TM_GameData) + ".cs." ));
				break;
		}

		return null;
	}

	public void InitializeAllPlayerDatas(List<TM_PlayerResourceLimit> aProductionLimits, List<int> aPlayersLocalIDs)
    {
        // Replaces any existing boards. If the same ID appears twice in the list, the later entry
        // overwrites the earlier one.
        PlayerBoardData = new Dictionary<int, TM_PlayerBoardData>();

		Logger.Log($"Creating all {nameof(TM_PlayerBoardData)}", ELogType.DataInitialization);
		for (int i = 0; i < aPlayersLocalIDs.Count; i++)
        {
			Logger.Log($"Creating {nameof(TM_PlayerBoardData)} for player {aPlayersLocalIDs[i]}", ELogType.DataInitialization);
            PlayerBoardData[aPlayersLocalIDs[i]] = new TM_PlayerBoardData(aPlayersLocalIDs[i], aProductionLimits);
        }
    }

    public TM_PlayerBoardData GetPlayerBoardData(int aPlayerID)
    {
        // The dictionary indexer throws KeyNotFoundException for an ID that has no board.
        return PlayerBoardData[aPlayerID];
    }

    public void IncrementGenerationLevel(int aIncrementValue = 1)
	{
		// A zero step neither changes the level nor raises the event. Negative steps are applied
		// and raise it.
		if(aIncrementValue == 0)
			return;

		GenerationLevel += aIncrementValue;

		if(OnGenerationLevelChanged != null)
			OnGenerationLevelChanged(GenerationLevel);
	}

	public float GetGlobalParameterCompletionPercentage()
	{
		// Gives the fraction of all possible increases reached across the three parameters. For
		// example, 3 of 9, 5 of 19 and 2 of 14 give 10 / 42, about 0.238.
		float levelsReachedSum = OceanLevel.GetNumberOfIncreases() + TemperatureLevel.GetNumberOfIncreases() + OxygenLevel.GetNumberOfIncreases();
		float levelsMaxSum = OceanLevel.GetMaxNumberOfIncreases() + TemperatureLevel.GetMaxNumberOfIncreases() + OxygenLevel.GetMaxNumberOfIncreases();

		// Clamping the denominator to 1 avoids a division by zero, so the result is 0 when no
		// increases are possible.
		levelsMaxSum = Mathf.Max(1, levelsMaxSum);

		return levelsReachedSum / levelsMaxSum;
	}

	public int GetMCBonusFromAdjacentWaterTiles(HexagonalBoardTile aTile)
	{
		// Counts water-type placed tiles among the tile's direct neighbours, excluding the tile
		// itself. For example, 2 such tiles at 2 credits each give 4.
		IEnumerable<TM_GridSlotTileData> adjacentWaterTiles = BoardData.GetTileSlotsInRange(aTile.BoardTileID, GridTileTypeHelper.WaterTileTypes, aIncludeMiddleTile: false);
		return adjacentWaterTiles.Count() * MCreditEarnedPerAdjacentWaterTile;
	}

    /// <summary>
    /// Cards from every deck are pooled, duplicates included, then shuffled. They are pushed in
    /// shuffled order, so the last one pushed ends up on top. Cards in aCardsToAvoid are skipped,
    /// and null skips none.
    /// </summary>
    public void SetActionCards(List<CardDeck> aActionCardDecks, List<int> aCardsToAvoid = null) {
        List<int> allCardsInDecks = new List<int>();
        foreach (CardDeck cardDeck in aActionCardDecks)
            allCardsInDecks.AddRange(cardDeck.CardIds);

        RandomGeneratorService randomGenerator = GameManager.Instance.Game.GetRandomGeneratorService();
        allCardsInDecks.ShuffleRandom(randomGenerator.SynchronizedRandom);

        ActionCardsDeck = new Stack<int>(allCardsInDecks.Count);
        foreach (int card in allCardsInDecks) {
            if (aCardsToAvoid != null && aCardsToAvoid.Contains(card))
                continue;

            ActionCardsDeck.Push(card);
        }
    }

    //peek deck and return whichever card(s) we find
    public List<int> PeekActionCards(int aAmount) {
        // Peeking can still change the real state: a shortfall triggers a rebuild that empties the
        // discard pile. Only the popping is done on a copy.
        if (ActionCardsDeck.Count < aAmount)
            RebuildFromDiscard();

        Stack<int> deckCopy = GetActionCardsDeckCopy();
        List<int> drawCards = DrawActionCards(aAmount, deckCopy);

        return drawCards;
    }

    //pop deck and return whichever card(s) we find
    public List<int> DrawActionCards(int aAmount) {
        // If even deck plus discards are short, fewer cards than asked are returned.
        if (ActionCardsDeck.Count < aAmount)
            RebuildFromDiscard();

        return DrawActionCards(aAmount, ActionCardsDeck);
    }

    List<int> DrawActionCards(int aAmount, Stack<int> aCardDeck) {
        List<int> drawnCardIds = new List<int>();
        // Capping at the stack's count means an empty deck returns an empty list instead of
        // throwing.
        int actionCardsAmount = Math.Min(aAmount, aCardDeck.Count);
        for (int i = 0; i < actionCardsAmount; i++) {
            int cardId = aCardDeck.Pop();
            drawnCardIds.Add(cardId);
        }

        return drawnCardIds;
    }

    void RebuildFromDiscard() {
        // Sorting first makes the shuffle depend only on which cards were discarded and on the
        // random state, not on the order they were discarded in.
        DiscardedCards.Sort();
        RandomGeneratorService randomGenerator = GameManager.Instance.Game.GetRandomGeneratorService();
        DiscardedCards.ShuffleRandom(randomGenerator.SynchronizedRandom);

        int remainingActionCards = ActionCardsDeck.Count;
        Stack<int> newDeck = new Stack<int>(DiscardedCards.Count + remainingActionCards);
        //add all discarded cards
        foreach (int card in DiscardedCards) {
            newDeck.Push(card);
        }
        // ElementAt on a stack counts from the top, so this pushes the old cards from bottom to
        // top and keeps their order. For example, a deck of A then B over shuffled discards x and
        // y becomes A, B, x, y from the top.
        for (int i = remainingActionCards - 1; i >= 0; i--) {
            int card = ActionCardsDeck.ElementAt(i);
            newDeck.Push(card);
        }

        ActionCardsDeck = newDeck;
        DiscardedCards.Clear();
    }

    public void DiscardActionCards(List<int> aCardIds) {
        // Duplicates are kept; each copy is shuffled back in on the next rebuild.
        DiscardedCards.AddRange(aCardIds);
    }

    public void SetCorporations(List<CorporationDeck> aCorporationDecks) {
        Corporations = new Stack<ECorporationType>();
        List<ECorporationType> allCorporations = new List<ECorporationType>();
        // Duplicate corporations are dropped, keeping the first one seen, before the list is
        // shuffled and pushed.
        foreach (CorporationDeck corporationDeck in aCorporationDecks) {
            List<ECorporationType> corporations = GameManager.Instance.DataSet.CorporationDataSet.GetCorporations(aCorporationDecks);
            foreach (ECorporationType corporation in corporations) {
                if (!allCorporations.Contains(corporation))
                    allCorporations.Add(corporation);
            }
        }

        RandomGeneratorService randomGenerator = GameManager.Instance.Game.GetRandomGeneratorService();
        allCorporations.ShuffleRandom(randomGenerator.SynchronizedRandom);

        foreach (ECorporationType corporation in allCorporations) {
            Corporations.Push(corporation);
        }
    }

    public List<ECorporationType> DrawCorporations(int aAmount) {
        List<ECorporationType> drawnCorps = new List<ECorporationType>();
        for (int i = 0; i < aAmount; i++) {
            // Unlike DrawActionCards there is no cap, so Stack.Pop throws
            // InvalidOperationException once the stack is empty.
            drawnCorps.Add(Corporations.Pop());
        }

        return drawnCorps;
    }

    public Stack<int> GetActionCardsDeckCopy() {
        //clone the cards
        Stack<int> copyDeck = ActionCardsDeck.Clone();

        return copyDeck;
    }

    public int CountRemaningActionCard() {
        // Counts every card still drawable, because a short deck is refilled from the discards
        // before a draw.
        return ActionCardsDeck.Count + DiscardedCards.Count;
    }
}
