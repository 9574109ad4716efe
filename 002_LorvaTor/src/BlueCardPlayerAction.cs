/*
 * Wraps the repeatable action printed on a card, or a list of card actions given directly, as a
 * parent action whose children are the blue-flagged card actions. It can be used once per
 * generation: HandleGameActionEvent stores the current GenerationLevel and the check requires a
 * later one. Playing it raises OnBlueCardActionPlayed, then shows the card to other viewers or
 * calls back directly. When no card data exists, the log and name strings fall back to the
 * player's corporation name.
 */
using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor.Localization;
using UnityEngine;

public class BlueCardPlayerAction : PlayerAction
{
    public static Action<int, int> OnBlueCardActionPlayed;

    /// <summary>
    /// -1 lets the action be played in the first generation.
    /// </summary>
    private int m_LastGenerationPlayed = -1;

    public BlueCardPlayerAction(int aPlayerID, int aCardID) : base(aPlayerID)
    {
        CardID = aCardID;
        // CardID must be set before CreateSubActions, which copies it into the creation args.
        CardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(CardID);
        CardActions = CardData.Actions;
        CreateSubActions(CardData.Actions);
    }

    /// <summary>
    /// This constructor leaves CardID at its default and CardData null, which makes the text
    /// methods use the corporation name.
    /// </summary>
    public BlueCardPlayerAction(int aPlayerID, List<TM_CardAction> aCardActions) : base(aPlayerID)
    {
        CardActions = aCardActions;
        CreateSubActions(aCardActions);
    }

    #region Properties

    public int CardID { get; private set; }
    public TM_CardData CardData { get; private set; }
    public List<TM_CardAction> CardActions { get; private set; }

    #endregion

    private void CreateSubActions(List<TM_CardAction> aCardActions)
    {
        PlayerActionCreationArgs args = new PlayerActionCreationArgs
        {
            PlayerID = PlayerID,
            CardID = CardID
        };

        PlayerAction playerAction;
        foreach (TM_CardAction cardAction in aCardActions)
        {
            // Only actions flagged as blue player actions become children; the rest are ignored.
            if (!cardAction.IsBluePlayerAction)
            {
                continue;
            }

            playerAction = cardAction.CreatePlayerAction(args);
            AddChildAction(playerAction);
        }
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        // Stays false for the rest of the generation in which the action was handled.
        return GameManager.Instance.Game.GameData.GenerationLevel > m_LastGenerationPlayed;
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0.0f;
    }

    protected override bool IsAIValueRecursive()
    {
        return false;
    }

    /// <summary>
    /// Sums the children's AI values, but only while the action is still playable this generation;
    /// otherwise it is 0.
    /// </summary>
    public override float EvaluateAIValueSpecific()
    {
        float childrenValue = 0.0f;

        if (CanPlayAction())
        {
            foreach (PlayerAction playerAction in ChildActions)
            {
                childrenValue += playerAction.GetAIValue();
            }
        }

        return childrenValue;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        GameActionEvent aGameActionEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int) EActionType.BlueCard);
        // Animate later reads the card from Cards[0].
        aGameActionEvent.Cards.Add(CardID);
        return aGameActionEvent;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // Stored before the callback runs, so the action reports as unplayable for the rest of
        // this generation.
        m_LastGenerationPlayed = GameManager.Instance.Game.GameData.GenerationLevel;
        TriggerOnBlueCardActionPlayed(aGameActionEvent.PlayerLocalID, CardID);

        // During a reload the event is still raised, but the screen is skipped and the callback
        // runs at once.
        if (!GameManager.Instance.Game.GameFlow.IsReloadingGame)
        {
            Animate(aGameActionEvent, aCallback);
        }
        else
        {
            if (aCallback != null)
            {
                aCallback();
            }
        }
    }

    private static void TriggerOnBlueCardActionPlayed(int aPlayerLocalID, int aCardId)
    {
        if (OnBlueCardActionPlayed != null)
        {
            OnBlueCardActionPlayed(aPlayerLocalID, aCardId);
        }
    }

    private void Animate(GameActionEvent aGameActionEvent, Action aCallback)
    {
        int cardId = aGameActionEvent.Cards[0];
        TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(cardId);
        TM_Game game = GameManager.Instance.Game;
        TM_Player detectedPlayer = game.GameInfo.GetPlayerWithLocalId(aGameActionEvent.PlayerLocalID);
        GameFlow gameflow = game.GameFlow;

        if (cardData != null && !gameflow.IsReloadingGame)
        {
            // Opponents' plays and replays show the card on a screen that receives the callback;
            // the local player's own play calls back immediately.
            if (detectedPlayer.IsOpponent() || gameflow.IsReplay)
            {
                ShowOpponentCardInitInfo aInitInfo =
                    new ShowOpponentCardInitInfo(PlayerID, cardData.CardId, true, string.Empty, aCallback);
                game.HUD.HUDScreenManager.ShowScreen(EScreen.ShowOpponentCardScreen, string.Empty, aInitInfo);
            }
            else
            {
                //Skip here to avoid disabling input from the gameflow
                if (aCallback != null)
                {
                    aCallback();
                }
            }
        }
        else
        {
            if (aCallback != null)
            {
                aCallback();
            }
        }
    }

    public override string GetActionNameInfo()
    {
        if (CardData == null)
        {
            TM_CorporationDataInfo corporationData = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(m_PlayerBoardData.Corporation);
            return LocalizationInterface.GetLocalizedText("Log/BlueAction") + " " + LocalizationInterface.GetLocalizedText(corporationData.CorporationNameLocalizationId);
        }
        else
        {
            return LocalizationInterface.GetLocalizedText("Log/BlueCard") + ": " + CardData.GetLocalizedName();
        }
    }

    public override string GetPlayerLogString(GameActionEvent aActionEvent)
    {
        if (CardData == null)
        {
            TM_CorporationDataInfo corporationData = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(m_PlayerBoardData.Corporation);
            return LocalizationInterface.GetLocalizedText(corporationData.CorporationNameLocalizationId) + " (" + LocalizationInterface.GetLocalizedText("Log/BlueAction") + ")";
        }
        else
        {
            return CardData.GetLocalizedName(false) + " (" + LocalizationInterface.GetLocalizedText("Log/BlueAction") + ")";
        }
    }
}
