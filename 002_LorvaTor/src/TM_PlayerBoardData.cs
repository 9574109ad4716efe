/*
 * Per-player game state: terraforming rating, corporation, hand, played cards with their play
 * order, resources stored on cards, and the resource, tag, action, passive-effect and
 * victory-point banks. The full constructor reads the player's agent, color and sorting
 * preferences from the GameManager and ApplicationManager singletons, so the player must already
 * be registered in GameInfo. Hand changes are mirrored into PlayerActionBank: each card added to
 * the hand becomes an available CardPlayerAction, and removing the card removes that action.
 * Mutators raise events for listeners, and Copy builds a snapshot with new collection containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eppy;
using LorvaTor.LoggerModule;
using UnityEngine;
using Logger = LorvaTor.LoggerModule.Logger;

public class TM_PlayerBoardData : BaseData
{
    public int                             PlayerLocalID             { get; private set; }
    public int                             TerraformingRating        { get; private set; }
    public List<ECorporationType>          AvailableCorporations     { get; private set; }
    public List<int>                       AvailableCards            { get; private set; }
    
    // Draft variables

    [SerializeField] private HashSet<int>          m_SelectedDraftCards; 
    public HashSet<int> SelectedDraftCards
    {
        get => m_SelectedDraftCards;
        // Logs the new ids for state-machine tracing; assigning null stores null without logging.
        set
        {
           if (value != null)
           {
               var log = $"SelectedDraftCards set to: [{string.Join(", ", value.Select(cardID => cardID.ToString()).ToArray())}]";
               Logger.Log(log, ELogType.StateMachine);
           }
           
           m_SelectedDraftCards = value;
        }
    }

    public ECorporationType                Corporation               { get; private set; }
    public EPlayerColor                    PlayerColor               { get; private set; }

    public List<int>                       HandCards                 = new List<int>();
    public List<int>                       UsedCards                 = new List<int>();
    /// <summary>
    /// Maps a card id to its 1-based position among played cards; filled by AddCardToUsedCards.
    /// </summary>
    Dictionary<int, int>                   m_UsedCardOrders          = new Dictionary<int, int>();
    public List<EStandardProject>          UsedStandardProjects      = new List<EStandardProject>();
    public List<PlayerAction>              ForcedCorporationActions  { get; private set; }
    public HashSet<CardPlayerAction>       CardPlayerActionHistory   { get; private set; }

    /// <summary>
    /// Maps a card id to the (resource type, amount) stored on that card.
    /// </summary>
    Dictionary<int, Eppy.Tuple<EResourceType, int>>  m_ResourcesOnCards        = new Dictionary<int, Eppy.Tuple<EResourceType, int>>();
    public Dictionary<int, Eppy.Tuple<EResourceType, int>> ResourcesOnCards
    {
        get { return m_ResourcesOnCards; }
    }

    public TM_PlayerResourceDataBank       ResourceBank              { get; private set; }
    public TM_TagDataBank                  TagBank                   { get; private set; }

    public PlayerActionBank                PlayerActionBank          { get; private set; }
    public PlayerPassiveEffectBank         PassiveEffectBank         { get; private set; }
    public VictoryPointBank                VictoryPointBank          { get; private set; }
    
    public TM_PassiveValues                PassiveValues;
    public AIPlayerDynamicValues           PlayerDynamicValues;
    
    /// <summary>
    /// Generation level at the last rating change made during the Action phase; written by
    /// SetTerraformingRating.
    /// </summary>
    public int                             LastTerraformingRatingGenerationIncrease;
    
    public ESortingMethod                  CardSortingMethod;
    public ESortingMethod                  PlayedCardSortingMethod;
    
    public int                             CardSortingModifier;
    public int                             PlayedCardSortingModifier;
    

    // Events
    public event Action<int, ECorporationType> OnCorporationSet;
    
    public event Action<int>                   OnTerraformingRatingChanged;
    
    public event Action<int, int>              OnHandCardsAmountChanged;
    public event Action<int>                   OnUsedCardsAmountChanged;
    public event Action<int, EResourceType, int> OnCardResourceChanged;

    public event Action                        OnCardsSet;
    
    public TM_PlayerBoardData()
    {
    }

    public TM_PlayerBoardData(int aPlayerLocalId, List<TM_PlayerResourceLimit> aProductionLimits)
    {
        Corporation = ECorporationType.None;
        PlayerLocalID = aPlayerLocalId;
        TagBank = new TM_TagDataBank();
        ResourceBank = new TM_PlayerResourceDataBank(aProductionLimits);
        
        PassiveValues = new TM_PassiveValues();

        PlayerDynamicValues = new AIPlayerDynamicValues();
        
        AIValuesDataSet valuesDataSet = null;

        // AI values are chosen by AI level, and a human agent uses the level of its attached
        // AIAgent. If the agent is neither type, valuesDataSet stays null and the Copy call below
        // throws NullReferenceException.
        TM_Player player = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerLocalID);
        
        if (player.Agent is TM_AIAgent playerAgent)
        {
            valuesDataSet = GameManager.Instance.DataSet.AIDataSet.GetAIValuesDataSetByAIType(playerAgent.AILevel);
        }
        else if(player.Agent is TM_HumanAgent humanAgent)
        {
            valuesDataSet = GameManager.Instance.DataSet.AIDataSet.GetAIValuesDataSetByAIType(humanAgent.AIAgent.AILevel);
        }
        PlayerDynamicValues = valuesDataSet.Values.Copy<AIPlayerDynamicValues>();

        m_ResourcesOnCards = new Dictionary<int, Eppy.Tuple<EResourceType, int>>();

        PlayerActionBank = new PlayerActionBank(PlayerLocalID);
        PassiveEffectBank = new PlayerPassiveEffectBank(PlayerLocalID);
        VictoryPointBank  = new VictoryPointBank(PlayerLocalID);

        ForcedCorporationActions = new List<PlayerAction>();
        CardPlayerActionHistory = new HashSet<CardPlayerAction>();
        LastTerraformingRatingGenerationIncrease = 0;
        PlayerColor = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerLocalID).PlayerColor;
        
        // Sorting preferences come from the user's saved configuration at construction time.
        CardSortingMethod            = ApplicationManager.Instance.Configuration.UserData.CardSortingMethod;
        PlayedCardSortingMethod      = ApplicationManager.Instance.Configuration.UserData.PlayedCardSortingMethod;
        CardSortingModifier          = ApplicationManager.Instance.Configuration.UserData.CardSortingModifier;
        PlayedCardSortingModifier    = ApplicationManager.Instance.Configuration.UserData.PlayedCardSortingModifier;
    }

    protected override BaseData Copy()
    {
        // Lists, sets and dictionaries are rebuilt as new containers, and the banks, passive
        // values and AI values go through their own Copy<T>. Structural edits on the copy
        // therefore leave the original's collections alone, though elements such as PlayerAction
        // objects are shared. Four change events carry their current subscribers over;
        // OnCorporationSet and OnCardsSet start empty. Null available lists stay null.
        return new TM_PlayerBoardData
        {
            OnHandCardsAmountChanged       = OnHandCardsAmountChanged,
            OnTerraformingRatingChanged    = OnTerraformingRatingChanged,
            OnUsedCardsAmountChanged       = OnUsedCardsAmountChanged,
            OnCardResourceChanged          = OnCardResourceChanged,
            PlayerLocalID                  = PlayerLocalID,
            TerraformingRating             = TerraformingRating,
            AvailableCorporations          = AvailableCorporations == null ? null : new List<ECorporationType>(AvailableCorporations),
            AvailableCards                 = AvailableCards == null ? null : new List<int>(AvailableCards),
            Corporation                    = Corporation,
            PlayerColor                    = PlayerColor,
            ForcedCorporationActions       = new List<PlayerAction>(ForcedCorporationActions),
            CardPlayerActionHistory        = new HashSet<CardPlayerAction>(CardPlayerActionHistory),
            HandCards                      = new List<int>(HandCards),
            UsedCards                      = new List<int>(UsedCards),
            m_UsedCardOrders               = new Dictionary<int, int>(m_UsedCardOrders),
            UsedStandardProjects           = new List<EStandardProject>(UsedStandardProjects),
            m_ResourcesOnCards             = new Dictionary<int, Eppy.Tuple<EResourceType, int>>(ResourcesOnCards),
            ResourceBank                   = ResourceBank.Copy<TM_PlayerResourceDataBank>(),
            TagBank                        = TagBank.Copy<TM_TagDataBank>() ,
            PassiveValues                  = PassiveValues.Copy<TM_PassiveValues>(),
            PlayerDynamicValues            = PlayerDynamicValues.Copy<AIPlayerDynamicValues>(),
            PlayerActionBank               = PlayerActionBank.Copy<PlayerActionBank>(),
            PassiveEffectBank              = PassiveEffectBank.Copy<PlayerPassiveEffectBank>(),
            VictoryPointBank               = VictoryPointBank.Copy<VictoryPointBank>(),
            LastTerraformingRatingGenerationIncrease = LastTerraformingRatingGenerationIncrease
        };
    }

    public int GetTotalNumberOfCardResources()
    {
        int cardResourceAmount = 0;
        
        // Sums amounts across all cards regardless of resource type: {12: (Plant, 3), 40: (Heat,
        // 2)} gives 5.
        foreach (KeyValuePair<int, Eppy.Tuple<EResourceType, int>> idTupleResourcePair in ResourcesOnCards)
        {
                cardResourceAmount += idTupleResourcePair.Value.Item2;
        }

        return cardResourceAmount;
    }

    /// <summary>
    /// Returns the 1-based play order, or -1 for a card never added through AddCardToUsedCards.
    /// </summary>
    public int GetUsedCardOrder(int aUsedCardID)
    {
        if (m_UsedCardOrders.ContainsKey(aUsedCardID))
        {
            return m_UsedCardOrders[aUsedCardID];
        }

        return -1;
    }
    
    public bool CanPayCost(int aCost, EResourceType aResourceToPay)
    {
        // When paying in MegaCredit with CanPayWithHeat set, heat counts toward the total. For
        // example, 5 M€ and 4 heat against a cost of 8 give 9 - 8 = 1, so the result is true. A
        // cost exactly equal to the available amount also passes.
        int playerCurrentResourceValue = ResourceBank[aResourceToPay].Quantity;
        if (aResourceToPay == EResourceType.MegaCredit && PassiveValues.CanPayWithHeat)
            playerCurrentResourceValue += ResourceBank[EResourceType.Heat].Quantity;
      
        playerCurrentResourceValue -= aCost;   
      
        return playerCurrentResourceValue >= 0;
    }

    public int GetStandardProjectCost(EStandardProject eStandardProjectType)
    {
        switch (eStandardProjectType)
        {
            case EStandardProject.PowerPlant:
            case EStandardProject.Asteroid:
            case EStandardProject.Aquifer:
            case EStandardProject.Greenery:
            case EStandardProject.City:
                // Price minus this player's discount, with no clamping: price 11 and discount 3
                // give 8, while a discount above the price gives a negative cost. A type missing
                // from the data set makes Find return null, and reading Price then throws.
                var projectDataInfo = GameManager.Instance.DataSet.StandardProjectDataSet.GetStandardProjectDataInfoByType(eStandardProjectType);
                int cost = projectDataInfo.Price - PassiveValues.StandardProjectDiscounts[eStandardProjectType];
                return cost;
            case EStandardProject.SellPatents:
                // Selling patents has no cost.
                return 0;
            default:
                UnityEngine.Debug.LogWarningFormat("Asking cost for an unhandled Standard Project: {0}", eStandardProjectType);
                return 0;
        }
    }

    public bool IsResourceProtected(TM_ResourceData aProtectedResource, int aStealerPlayerID)
    {
        // A player's own resources are never protected against that same player. Otherwise, a
        // protection entry matches only when both the resource type and the production flag match.
        if (aStealerPlayerID == PlayerLocalID)
            return false;

        return PassiveValues.ProtectedResources.Any(protectedResource =>
                protectedResource.ResourceType == aProtectedResource.ResourceType &&
                protectedResource.IsProduction == aProtectedResource.IsProduction);
    }

    public bool IsCardProtected(int aCardId)
    {
        return PassiveValues.ProtectedCards.Any(protectedCardId => protectedCardId == aCardId);
    }

    public void SetTerraformingRating(int aTRNewValue)
    {
        // An unchanged value returns early, so no event fires and the generation marker stays as
        // it is.
        if (TerraformingRating == aTRNewValue)
            return;
        TerraformingRating = aTRNewValue;
        GameFlow gameFlow = GameManager.Instance.Game.GameFlow;
        // Only changes made during the Action phase record the generation, and this covers
        // decreases as well as increases.
        if (gameFlow.CurrentPhase == EStateMachine.Action)
        {
            LastTerraformingRatingGenerationIncrease = GameManager.Instance.Game.GameData.GenerationLevel;
        }
        
        OnTerraformingRatingChanged?.Invoke(TerraformingRating);
    }

    public void AddForcedCorporationAction(PlayerAction aForcedAction)
    {
        ForcedCorporationActions.Add(aForcedAction);
        // The action is stored both in ForcedCorporationActions and in the bank's ForcedActions
        // category.
        PlayerActionBank.AddAction(aForcedAction, PlayerActionBank.EPlayerActionCategory.ForcedActions);
    }

    public void SetPlayerColor(EPlayerColor aPlayerColor)
    {
        PlayerColor = aPlayerColor;
    }

    public void IncreaseTerraformingRating(int aIncreaseAmount)
    {
        SetTerraformingRating(TerraformingRating + aIncreaseAmount);
    }

    public void SetAvailableCorporations(List<ECorporationType> aCorporations)
    {
        Logger.Log("SetAvailableCorporations(" + aCorporations+ ")", ELogType.StateMachine);
        // The caller's list is kept by reference, not copied.
        AvailableCorporations = aCorporations;
    }

    public void SetAvailableCards(List<int> aCards)
    {
        Logger.Log("SetAvailableCards(" + aCards + ")", ELogType.StateMachine);
        AvailableCards = aCards;
        OnCardsSet?.Invoke();
    }

    public void SetCorporationType(ECorporationType aCorporation)
    {
        Corporation = aCorporation;
        OnCorporationSet?.Invoke(PlayerLocalID, aCorporation);
    }

    public void AddCardToUsedCards(int aCardToAdd)
    {
        UsedCards.Add(aCardToAdd);

        // The order is the count after adding, so the first played card gets 1. Adding an id that
        // is already present throws ArgumentException from Dictionary.Add, after the list has
        // already taken the duplicate.
        int usedCardOrder = UsedCards.Count;
        m_UsedCardOrders.Add(aCardToAdd, usedCardOrder);
        OnUsedCardsAmountChanged?.Invoke(usedCardOrder);
    }

    public void AddToUsedStandardProjects(EStandardProject aStandardProject)
    {
        if (!UsedStandardProjects.Contains(aStandardProject))
        {
            UsedStandardProjects.Add(aStandardProject);
        }
    }

    public void AddResourceToCard(int aCardID, EResourceType aResourceType, int aAmount = 0)
    {
        Eppy.Tuple<EResourceType, int> playedCardInformation;

        // For a card that already holds resources, the stored resource type is kept and
        // aResourceType is ignored. A removal larger than the stored amount floors at 0: 2 stored
        // and -5 give 0. A new card is stored with aAmount as given, and the default 0 registers
        // it empty.
        if (m_ResourcesOnCards.ContainsKey(aCardID))
        {
            playedCardInformation = m_ResourcesOnCards[aCardID];

            if (aAmount < 0 && playedCardInformation.Item2 < Math.Abs(aAmount))
            {
                m_ResourcesOnCards[aCardID] = Eppy.Tuple.Create(playedCardInformation.Item1, 0);
            }
            else
            {
                m_ResourcesOnCards[aCardID] = Eppy.Tuple.Create(playedCardInformation.Item1, playedCardInformation.Item2 + aAmount);
            }
        }
        else
        {
            playedCardInformation = Eppy.Tuple.Create(aResourceType, aAmount);
            m_ResourcesOnCards.Add(aCardID, playedCardInformation);
        }
        
        // The event reports the requested amount, not the change actually applied after flooring.
        OnCardResourceChanged?.Invoke(aCardID, aResourceType, aAmount);
    }

    public void AddCardsToHand(List<int> aCardsToAdd)
    {
        foreach (int card in aCardsToAdd)
        {
            HandCards.Add(card);
            // Each card in hand also becomes an available action in the bank. The count event
            // fires once after the loop, even for an empty list.
            PlayerActionBank.AddAction(new CardPlayerAction(PlayerLocalID, card), PlayerActionBank.EPlayerActionCategory.AvailableActions);
        }
        OnHandCardsAmountChanged?.Invoke(PlayerLocalID, HandCards.Count);
    }

    public int RemoveCardFromHand(int aCardToRemove)
    {
        Logger.Log("Removing card id aCardToRemove", ELogType.PlayerActions);
        // IndexOf finds the first copy of the id. An id not in hand returns -1 without touching
        // the bank or firing the event.
        int itemIndex = HandCards.IndexOf(aCardToRemove);
        if (itemIndex < 0)
            return -1;
        int cardId = HandCards[itemIndex];
        HandCards.RemoveAt(itemIndex);
        // Removes the CardPlayerAction added by AddCardsToHand, keeping the bank in step with the
        // hand.
        var action = PlayerActionBank.GetCardPlayerAction(aCardToRemove);
        PlayerActionBank.RemoveAction(action);
        OnHandCardsAmountChanged?.Invoke(PlayerLocalID, HandCards.Count);

        return cardId;
    }

    public void RemoveCardsFromHand(List<int> aCardToRemove)
    {
        // Ids not in hand are skipped, and the count event fires once per removed card.
        for (int i = 0; i < aCardToRemove.Count; i++)
        {
            RemoveCardFromHand(aCardToRemove[i]);
        }
    }

    public void ClearCardsFromHand()
    {
        // Walks from the end so the indices still to visit stay valid as the hand shrinks; the
        // count event fires for each card.
        for (int i = HandCards.Count-1; i >= 0; i--)
        {
            RemoveCardFromHand(HandCards[i]);
        }
    }

    public void ResetDataBanks(int aStartingProductionAmount = 0)
    {
        // Zeroes resource quantities and tag counts, and passes aStartingProductionAmount (0 by
        // default) to the bank as the starting production value.
        ResourceBank.ResetAllQuantityValues();
        ResourceBank.SetAllStartingProductionResourceValue(aStartingProductionAmount);
        TagBank.ResetAllTagQuantities();
    }
}
