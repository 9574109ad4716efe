/*
 * Applies a chosen starting corporation to a player's board. Outside custom games the board is
 * reset and filled from the corporation's starting effects and tags, unless an active tutorial
 * already fixes that player's corporation. When the provider's current event is a
 * StartingCardEvent, the corporation's actions, forced action, passive effects and hard-AI
 * resource bonuses are also added. The corporation type is always stored on the board, and a human
 * player's card selection is cleared.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor;
using LorvaTor.LoggerModule;

public class HandleStartingCorporationEventState : HandleEventState<StartingCorporationEvent>
{
    public HandleStartingCorporationEventState() : base()
    {
    }

    public override void HandleEvent(StartingCorporationEvent aEventToHandle)
    {
        // True only while the provider's current event is a StartingCardEvent; it gates both the
        // action and effect setup and the Thorgate bonus below.
        bool lFromState = _EventProvider.CurrentEvent is StartingCardEvent;

        SetupStartingCorporation(aEventToHandle.Corporation, aEventToHandle.PlayerLocalID, lFromState);

        // Thorgate gets +1 MegaCredit production on top of its data-set starting effects, once: a
        // custom game's board, which is not reset, also sees the corporation handled on its own.
        if(lFromState && aEventToHandle.Corporation == (int)ECorporationType.Thorgate)
        {
            TM_PlayerBoardData lCurrentPlayerBoardData = _GameData.GetPlayerBoardData(aEventToHandle.PlayerLocalID);
            lCurrentPlayerBoardData.ResourceBank.MegaCredits.IncrementProductionQuantityValue(1);
        }

        UpdateEventStatus();
    }

    private void SetupStartingCorporation(int aCorporationID, int aPlayerID, bool aFromHandleEvent = false)
    {
        ECorporationType lCorporationType = (ECorporationType)aCorporationID;

        TM_PlayerBoardData lPlayerData = _GameData.GetPlayerBoardData(aPlayerID);

        TM_Player lCurrentPlayer = _GameInfo.GetPlayerWithLocalId(aPlayerID);

        TM_CorporationDataInfo lCorporationInfo = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(lCorporationType);
        
        // Custom games keep their board as it is, with no reset, starting resources or corporation
        // tags applied.
        if (!_GameInfo.IsCustomGame)
        {
            // In a tutorial the data is applied only when that tutorial's setup gives this player
            // no corporation; player IDs index CustomPlayers from 1.
            if (!TM_TutorialManager.Instance.IsTutorialActive() || TM_TutorialManager.Instance.CurrentTMTutorial.CustomSetupData.CustomPlayers[aPlayerID - 1].Corporation == ECorporationType.None)
            {
                SetPlayerCorporationData(lPlayerData, lCorporationInfo);
            }
        }

        if (aFromHandleEvent)
        {
            // All corporation actions are grouped into a single blue-card action.
            if (lCorporationInfo.Actions.Count > 0)
            {
                lPlayerData.PlayerActionBank.AddAction(new BlueCardPlayerAction(aPlayerID, lCorporationInfo.Actions), PlayerActionBank.EPlayerActionCategory.AvailableActions);
            }

            // The forced action and every passive effect are built from these same args, with
            // CardID -1 rather than a card's ID.
            PlayerActionCreationArgs lArgs = new PlayerActionCreationArgs() { PlayerID = aPlayerID, CardID = -1 };
            if (lCorporationInfo.ForcedAction != null)
            {
                PlayerAction lPlayerAction;

                // A blue forced action is wrapped like the regular corporation actions; any other
                // kind builds itself from the shared args.
                if (lCorporationInfo.ForcedAction.IsBluePlayerAction)
                {
                    lPlayerAction = new BlueCardPlayerAction(aPlayerID, new List<TM_CardAction>() { lCorporationInfo.ForcedAction });
                }
                else
                {
                    lPlayerAction = lCorporationInfo.ForcedAction.CreatePlayerAction(lArgs);
                }

                lPlayerAction.IsCorporationAction = true;
                lPlayerData.AddForcedCorporationAction(lPlayerAction);
            }

            foreach (TM_CardEffect lEffect in lCorporationInfo.Effects)
            {
                PlayerPassiveEffect lPassiveEffect = lEffect.CreatePassiveEffect(lArgs);
                lPlayerData.PassiveEffectBank.AddPassiveEffect(lPassiveEffect);
                // Each effect is added to the bank before Initialize is called on it.
                lPassiveEffect.Initialize();
            }

            // Resource bonuses apply only to hard AI players and go into PlayerDynamicValues, not
            // the resource bank.
            if (lCurrentPlayer.AIAgent.AILevel == EAILevel.Hard)
            {
                TM_CorporationDataInfo.AIResourceBonus lAIResourceBonus = null;
                for (int i = 0; i < lCorporationInfo.ResourceBonuses.Count; ++i)
                {
                    lAIResourceBonus = lCorporationInfo.ResourceBonuses[i];
                    lPlayerData.PlayerDynamicValues.IncrementResourceValue(lAIResourceBonus.ResourceType, lAIResourceBonus.IsProduction, lAIResourceBonus.BonusValue);
                }
            }
        }

            // Runs on every path, including custom and tutorial games where the corporation data
            // was not applied.
            lPlayerData.SetCorporationType(lCorporationType);

            if (lCurrentPlayer.Agent is TM_HumanAgent)
            {
                (lCurrentPlayer.Agent as TM_HumanAgent).ClearSelectedCards();
            }

            Logger.Log("Corporation is set to " + lCorporationInfo.CorporationNameLocalizationId, ELogType.StateMachine);

    }

    private void SetPlayerCorporationData(TM_PlayerBoardData aPlayerBoard, TM_CorporationDataInfo aCorporationData)
    {
        // The banks are reset to the variant's initial production level before the starting
        // effects are added on top.
        aPlayerBoard.ResetDataBanks(_GameInfo.GameVariantInfo.InitialProductionLevel);

        for (int i = 0; i < aCorporationData.StartingEffects.Count; ++i)
        {
            if (aCorporationData.StartingEffects[i].EffectType == ECardEffect.IncreaseResource)
            {
                IncreaseResourceEffect lIncreaseResourceEffect = aCorporationData.StartingEffects[i] as IncreaseResourceEffect;

                TM_PlayerProductionResourceData lProdResourceData = aPlayerBoard.ResourceBank[lIncreaseResourceEffect.ResourceType];

                // Production effects add to the reset level, while plain resources are set to the
                // effect value, so with two quantity effects for one resource only the last one
                // counts.
                if (lIncreaseResourceEffect.IsResourceProduction)
                {
                    lProdResourceData.IncrementProductionQuantityValue(lIncreaseResourceEffect.Value);
                }
                else
                {
                    lProdResourceData.SetQuantityValue(lIncreaseResourceEffect.Value);
                }
            }
        }

        for (int i = 0; i < aCorporationData.Tags.Count; ++i)
        {
            aPlayerBoard.TagBank.IncreaseTagQuantity(aCorporationData.Tags[i]);
        }
    }

}
