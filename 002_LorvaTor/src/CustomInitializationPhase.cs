/*
 * Builds a game from custom setup data after the standard initialization has run. BeginState first
 * lets the base phase rebuild action banks and set terraforming ratings. It then writes the global
 * parameters, and for each player in turn the corporation, resources, hand, terraforming rating,
 * victory points and tags, overwriting the base values. Cards marked as already played have their
 * card actions queued during that loop. Once every player is set up, those actions are replayed
 * one at a time through the game's action event player, and HasFinishedPlayingCardActions turns
 * true when the queue has drained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorvaTor;
using LorvaTor.LoggerModule;
using UnityEngine;
using Logger = LorvaTor.LoggerModule.Logger;

public class CustomInitializationPhase : InitializationPhase
{
    /// <summary>
    /// Serialized, but InitializeData replaces it with the current game's custom setup data, so the
    /// inspector value is not what the setup reads.
    /// </summary>
    [SerializeField]
    private TM_CustomSetupData m_CustomSetupData;
    /// <summary>
    /// Holds the card actions of already-played cards; SetupCustomCards fills it for every player
    /// before PlayQueuedCardActions drains it.
    /// </summary>
    private Queue<CardPlayerAction> m_AlreadyPlayedCardPlayerActions;

    /// <summary>
    /// Stays false until the queue of already-played card actions is empty; it turns true inside
    /// BeginState itself when no card was marked as played.
    /// </summary>
    public bool HasFinishedPlayingCardActions { get; private set; }

    protected override void InitializeData(IServiceProvider aServiceProvider)
    {
        base.InitializeData(aServiceProvider);

        m_AlreadyPlayedCardPlayerActions = new Queue<CardPlayerAction>();

        m_CustomSetupData = aServiceProvider.GetCurrentGame().GameInfo.CustomSetupData;
        HasFinishedPlayingCardActions = false;
    }

    protected override void CleanData()
    {
        base.CleanData();

        m_AlreadyPlayedCardPlayerActions = null;
        m_CustomSetupData = null;
        HasFinishedPlayingCardActions = false;
    }

    protected override void BeginState(IServiceProvider aServiceProvider)
    {
        base.BeginState(aServiceProvider);

        // Runs after base.BeginState, so the custom terraforming rating written below replaces the
        // base starting rate.
        InitializeCustomSetup(aServiceProvider.GetCurrentGame());
    }

    private void InitializeCustomSetup(TM_Game aGame)
    {
        Logger.Log("InitializeCustomSetup", ELogType.StateMachine);

        SetupCustomGlobalParameters(aGame);

        List<int> lPlayersLocalIds = aGame.GameInfo.GetPlayersLocalIDs();
        foreach (int lPlayerLocalId in lPlayersLocalIds)
        {
            // Order matters for tags: corporation tags are added first, and the custom tag
            // quantities are then added on top rather than replacing them.
            SetupCustomCorporation(aGame, lPlayerLocalId);

            SetupCustomPlayerResources(aGame, lPlayerLocalId);

            SetupCustomCards(aGame, lPlayerLocalId);

            SetupCustomPlayerTerraformingRating(aGame, lPlayerLocalId);

            SetupCustomPlayerVictoryPoints(aGame, lPlayerLocalId);

            SetupCustomPlayerTags(aGame, lPlayerLocalId);
        }

        // Starts only after every player is set up, so replayed cards see the complete custom
        // state of all boards.
        PlayQueuedCardActions();
    }

    private void SetupCustomGlobalParameters(TM_Game aGame)
    {
        Logger.Log("SetupCustomGlobalParameters", ELogType.StateMachine);
        TM_GameData lGameData = aGame.GameData;

        // Data values are written first; the HUD then reads them back through Value rather than
        // from the setup data.
        lGameData.OxygenLevel.SetValue(m_CustomSetupData.Oxygen);
        lGameData.TemperatureLevel.SetValue(m_CustomSetupData.Temperature);
        lGameData.OceanLevel.SetValue(m_CustomSetupData.Ocean);
        lGameData.GenerationLevel = m_CustomSetupData.Generation;

        HUD_GlobalParameters lHudGlobalParameter = aGame.HUD.GlobalParameters;

        lHudGlobalParameter.OxygenBar.SetLevel(lGameData.OxygenLevel.Value, false);
        lHudGlobalParameter.TemperatureBar.SetLevel(lGameData.TemperatureLevel.Value, false);
        lHudGlobalParameter.OceanTileCounter.SetCounter(lGameData.OceanLevel.Value);
        lHudGlobalParameter.GenerationLevelCounter.SetCounter(lGameData.GenerationLevel);
    }

    private void SetupCustomCorporation(TM_Game aGame, int aPlayerLocalID)
    {
        Logger.Log("SetupCustomCorporation", ELogType.StateMachine);

        // Player local IDs index CustomPlayers as ID minus one, so player 1 reads entry 0; IDs
        // must therefore start at 1.
        TM_CustomPlayer lCustomPlayer = m_CustomSetupData.CustomPlayers[aPlayerLocalID - 1];

        TM_PlayerBoardData lPlayerBoardData = aGame.GameData.GetPlayerBoardData(aPlayerLocalID);

        ECorporationType lCorporationType = lCustomPlayer.Corporation;
        // A player with no corporation gets no corporation type, tags or effects from here, but
        // the caller still applies resources, cards and the rest.
        if (lCorporationType == ECorporationType.None)
        {
            return;
        }

        lPlayerBoardData.SetCorporationType(lCorporationType);

        TM_CorporationDataInfo lCorporationData = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(lCorporationType);

        // Adds one tag per list entry, so a corporation that lists the same tag twice adds two.
        for (int i = 0; i < lCorporationData.Tags.Count; ++i)
        {
            lPlayerBoardData.TagBank.IncreaseTagQuantity(lCorporationData.Tags[i]);
        }

        PlayerPassiveEffectBank lPlayerPassiveEffectBank = aGame.GameData.GetPlayerBoardData(aPlayerLocalID).PassiveEffectBank;

        // Only these three corporations receive passive effects here; any other corporation gets
        // its tags but no effect.
        switch (lCorporationData.CorporationType)
        {
            // Thorgate gets a discount of 3 on Power-tag cards and another 3 on the PowerPlant
            // standard project.
            case ECorporationType.Thorgate:
                lPlayerPassiveEffectBank.AddPassiveEffect(new DiscountPassiveEffect(aPlayerLocalID, ETagType.Power, 3));
                lPlayerPassiveEffectBank.AddPassiveEffect(new DiscountPassiveEffect(aPlayerLocalID, EStandardProject.PowerPlant, 3));
                break;
            case ECorporationType.Teractor:
                lPlayerPassiveEffectBank.AddPassiveEffect(new DiscountPassiveEffect(aPlayerLocalID, ETagType.Earth, 3));
                break;
            case ECorporationType.InterplanetaryCinematics:
                lPlayerPassiveEffectBank.AddPassiveEffect(new OnCardEventPlayedPassiveEffect(aPlayerLocalID));
                break;
        }
    }

    private void SetupCustomPlayerResources(TM_Game aGame, int aPlayerLocalID)
    {
        Logger.Log("SetupCustomPlayerResources", ELogType.StateMachine);

        TM_PlayerBoardData lPlayerBoardData = aGame.GameData.GetPlayerBoardData(aPlayerLocalID);
        TM_CustomPlayer lCustomPlayer = m_CustomSetupData.CustomPlayers[aPlayerLocalID - 1];

        TM_PlayerProductionResourceData lPlayerResourceData;

        // Quantities are set, not added, so each listed resource ends at exactly the custom value;
        // resources absent from the dictionary keep what they had.
        foreach (KeyValuePair<EResourceType, int> lStandardResourceData in lCustomPlayer.GetResourceDictionary())
        {
            lPlayerResourceData = lPlayerBoardData.ResourceBank[lStandardResourceData.Key];
            lPlayerResourceData.SetQuantityValue(lStandardResourceData.Value);
        }

        foreach (KeyValuePair<EResourceType, int> lProductionResourceData in lCustomPlayer.GetProductionResourceDictionary())
        {
            lPlayerResourceData = lPlayerBoardData.ResourceBank[lProductionResourceData.Key];
            lPlayerResourceData.SetProductionQuantityValue(lProductionResourceData.Value);
        }
    }

    private void SetupCustomPlayerTerraformingRating(TM_Game aGame, int aPlayerLocalID)
    {
        Logger.Log("SetupCustomPlayerTerraformingRating", ELogType.StateMachine);
        TM_PlayerBoardData lPlayerBoardData = aGame.GameData.GetPlayerBoardData(aPlayerLocalID);
        TM_CustomPlayer lCustomPlayer = m_CustomSetupData.CustomPlayers[aPlayerLocalID - 1];

        lPlayerBoardData.SetTerraformingRating(lCustomPlayer.TerraformingRating);
    }

    private void SetupCustomPlayerVictoryPoints(TM_Game aGame, int aPlayerLocalID)
    {
        Logger.Log("SetupCustomPlayerVictoryPoints", ELogType.StateMachine);

        TM_PlayerBoardData lPlayerBoardData = aGame.GameData.GetPlayerBoardData(aPlayerLocalID);
        TM_CustomPlayer lCustomPlayer = m_CustomSetupData.CustomPlayers[aPlayerLocalID - 1];

        lPlayerBoardData.VictoryPointBank.SetVictoryPoints(lCustomPlayer.VictoryPoints);
    }

    private void SetupCustomCards(TM_Game aGame, int aPlayerLocalID)
    {
        Logger.Log("SetupCustomCards", ELogType.StateMachine);
        TM_CustomPlayer lCustomPlayer = m_CustomSetupData.CustomPlayers[aPlayerLocalID - 1];
        List<int> lCardsList = lCustomPlayer.CardIDs;
        TM_PlayerBoardData lPlayerBoardData = aGame.GameData.GetPlayerBoardData(aPlayerLocalID);

        // Played cards are added to the hand as well, before their actions are fetched from
        // PlayerActionBank below.
        lPlayerBoardData.AddCardsToHand(lCardsList);
        lPlayerBoardData.AddCardsToHand(lCustomPlayer.PlayedCardIDs);

        foreach (int lPlayedCardID in lCustomPlayer.PlayedCardIDs)
        {
            CardPlayerAction lCardPlayerAction = lPlayerBoardData.PlayerActionBank.GetCardPlayerAction(lPlayedCardID);

            // Actions are queued across all players in setup order, so player 1's played cards
            // come before player 2's.
            m_AlreadyPlayedCardPlayerActions.Enqueue(lCardPlayerAction);
        }
    }

    private void SetupCustomPlayerTags(TM_Game aGame, int aPlayerLocalID)
    {
        Logger.Log("SetupCustomPlayerTags", ELogType.StateMachine);

        TM_CustomPlayer lCustomPlayer = m_CustomSetupData.CustomPlayers[aPlayerLocalID - 1];

        List<TM_CustomTagQuantity> lCustomTagQuantities = lCustomPlayer.TagQuantities;

        TM_PlayerBoardData lPlayerBoardData = aGame.GameData.GetPlayerBoardData(aPlayerLocalID);

        for (int i = 0; i < lCustomTagQuantities.Count; ++i)
        {
            lPlayerBoardData.TagBank.IncreaseTagQuantity(lCustomTagQuantities[i].TagType, lCustomTagQuantities[i].Quantity);
        }
    }

    private void PlayQueuedCardActions()
    {
        // An empty queue ends the chain, including when no player had played cards.
        if (!m_AlreadyPlayedCardPlayerActions.Any())
        {
            HasFinishedPlayingCardActions = true;
            return;
        }

        CardPlayerAction lCardPlayerAction = m_AlreadyPlayedCardPlayerActions.Dequeue();

        // Only one action plays at a time. The next one is dequeued from PlayAll's completion
        // callback, so actions run strictly in queue order and the flag is set only after the last
        // one completes.
        GetCurrentGame().GetGameActionEventPlayer().PlayAll(lCardPlayerAction.GetActionEvent(), () => PlayQueuedCardActions());
    }
}
