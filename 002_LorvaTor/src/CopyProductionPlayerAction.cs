/*
 * Lets a player copy the production changes of a card they already played that carries a given
 * tag. The action is built with child increase and steal actions created from the given effects.
 * When a card is chosen, by the player on a screen or by the AI estimate, UpdateChildActions
 * copies that card's production increases and production steals onto those children in order.
 * CreateCopyProductionCardDataSet scans the player's card history for tagged cards with production
 * effects or actions and marks each one copyable or not through CanCopyProduction. The screen
 * receives this set, and the AI picks from it.
 */
using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

/// <summary>
/// Describes one previously played card for the copy screen and the AI: its production effects and
/// actions, and whether it can be copied now.
/// </summary>
public class CopyProductionCardData
{
    public int CardId = 0;
    public List<TM_CardEffect> CardEffects = null;
    public List<TM_CardAction> CardActions = null;

    public bool IsCopyable = false;
}

public class CopyProductionPlayerAction : PlayerAction
{
    private const int COPY_CARD_PRODUCTION_ACTION_TYPE = 22;

    /// <summary>
    /// Passed to GetAllChildActionsAndSkipSpecified so that BonusPlayerAction children are skipped
    /// when a card's resource actions are collected.
    /// </summary>
    private static readonly Type[] m_PlayerActionTypesToSkip =
    {
        typeof(BonusPlayerAction)
    };

    private ETagType m_TagType;

    /// <summary>
    /// The children are kept in creation order, and UpdateChildActions fills entry i from the
    /// chosen card's i-th matching action.
    /// </summary>
    private List<IncreaseResourcePlayerAction> m_IncreaseResourcePlayerActions;
    private List<StealResourcePlayerAction> m_StealResourcePlayerActions;

    private HashSet<CopyProductionCardData> m_CopyProductionCardDataSet;

    public CopyProductionPlayerAction(int aPlayerID, int aCardID, ETagType aTagType, List<TM_CardEffect> aIncreaseResourceEffects, List<TM_CardEffect> aStealResourceEffects)
        : base(aPlayerID)
    {
        m_TagType = aTagType;
        m_IncreaseResourcePlayerActions = new List<IncreaseResourcePlayerAction>(aIncreaseResourceEffects.Count);
        m_StealResourcePlayerActions = new List<StealResourcePlayerAction>(aStealResourceEffects.Count);

        PlayerActionCreationArgs args = new PlayerActionCreationArgs()
        {
            PlayerID = aPlayerID,
            CardID = aCardID
        };

        PlayerAction playerAction = null;

        // Effects that create no action are skipped, so these lists may be shorter than the effect
        // lists passed in.
        for (int i = 0; i < aIncreaseResourceEffects.Count; i++)
        {
            playerAction = aIncreaseResourceEffects[i].CreatePlayerAction(args);
            if (playerAction != null)
            {
                m_IncreaseResourcePlayerActions.Add((IncreaseResourcePlayerAction)playerAction);
                AddChildAction(playerAction);
            }
        }

        for (int i = 0; i < aStealResourceEffects.Count; i++)
        {
            playerAction = aStealResourceEffects[i].CreatePlayerAction(args);
            if (playerAction != null)
            {
                m_StealResourcePlayerActions.Add((StealResourcePlayerAction)playerAction);
                AddChildAction(playerAction);
            }
        }
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        HashSet<CardPlayerAction> cardPlayerActionHistory = m_PlayerBoardData.CardPlayerActionHistory;

        // The action is playable if at least one card in the history passes CanCopyProduction.
        foreach (CardPlayerAction cardPlayerAction in cardPlayerActionHistory)
        {
            if (CanCopyProduction(cardPlayerAction))
            {
                return true;
            }
        }

        return false;
    }

    private bool CanCopyProduction(CardPlayerAction aCardPlayerAction)
    {
        TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardPlayerAction.CardData.CardId);

        // A card qualifies only if it has the tag, has at least one production increase or
        // production steal among its children, and every one of those can be played now. A single
        // production change the player cannot make blocks the whole card.
        if (!cardData.Tags.Contains(m_TagType))
        {
            return false;
        }

        List<BaseIncreaseResourcePlayerAction> increaseResourcePlayerActions = aCardPlayerAction.GetAllChildActionsAndSkipSpecified<BaseIncreaseResourcePlayerAction>(m_PlayerActionTypesToSkip);
        // Only actions that change production are kept; stock changes on the same card are
        // ignored.
        increaseResourcePlayerActions.RemoveAll((BaseIncreaseResourcePlayerAction a) => !a.IsProdResource);

        List<StealResourcePlayerAction> stealResourcePlayerActions = aCardPlayerAction.GetAllChildActionsAndSkipSpecified<StealResourcePlayerAction>(m_PlayerActionTypesToSkip);
        stealResourcePlayerActions.RemoveAll((StealResourcePlayerAction a) => !a.IsProduction);

        if (increaseResourcePlayerActions.Count <= 0 && stealResourcePlayerActions.Count <= 0)
        {
            return false;
        }

        if (increaseResourcePlayerActions.Exists((BaseIncreaseResourcePlayerAction p) => !p.CanPlayAction()) ||
            stealResourcePlayerActions.Exists((StealResourcePlayerAction p) => !p.CanPlayAction()))
        {
            return false;
        }

        return true;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        // Input is needed until a card has been chosen.
        return aGameActionEvent.ChosenCards.Count == 0;
    }

    public override void AskUserForInput(Action aCallback)
    {
        SetEndOfPlayCallback(aCallback);

        // The set is rebuilt on each request, so copyability reflects the current board.
        m_CopyProductionCardDataSet = CreateCopyProductionCardDataSet();

        CopyProductionInitInfo initInfo = new CopyProductionInitInfo();

        initInfo.CopyCardProductionDataSet = m_CopyProductionCardDataSet;
        initInfo.Callback = new Action<int>(OnCardSelected);

        GameManager.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.CopyProductionScreen, string.Empty, initInfo);
    }

    private HashSet<CopyProductionCardData> CreateCopyProductionCardDataSet()
    {
        HashSet<CopyProductionCardData> aCopyProductionCardDataSet = new HashSet<CopyProductionCardData>();
        HashSet<CardPlayerAction> cardPlayerActionHistory = m_PlayerBoardData.CardPlayerActionHistory;

        foreach (CardPlayerAction cardPlayerAction in cardPlayerActionHistory)
        {
            int cardId = cardPlayerAction.CardData.CardId;
            TM_CardData cardData = cardPlayerAction.CardData;

            // Untagged cards and cards with no production effect or action are left out. The
            // others are listed even when they cannot be copied, with IsCopyable false, so the
            // screen can show them.
            if (!cardData.Tags.Contains(m_TagType))
            {
                continue;
            }

            List<TM_CardEffect> cardEffects = GetProductionEffects(cardData.ImmediateEffects);
            List<TM_CardAction> cardActions = GetProductionActions(cardData);

            if (cardEffects.Count == 0 && cardActions.Count == 0)
            {
                continue;
            }

            CopyProductionCardData copyProductionCardData = new CopyProductionCardData();
            copyProductionCardData.CardId = cardId;
            copyProductionCardData.CardEffects = cardEffects;
            copyProductionCardData.CardActions = cardActions;
            copyProductionCardData.IsCopyable = CanCopyProduction(cardPlayerAction);

            aCopyProductionCardDataSet.Add(copyProductionCardData);
        }

        return aCopyProductionCardDataSet;
    }

    private List<TM_CardAction> GetProductionActions(TM_CardData aCardData)
    {
        List<TM_CardAction> aCardActions = new List<TM_CardAction>();

        for (int i = 0; i < aCardData.Actions.Count; i++)
        {
            TM_CardAction cardAction = aCardData.Actions[i];

            // Only IncreaseResource actions that change production are kept.
            if (cardAction.ActionType != ECardAction.IncreaseResource)
            {
                continue;
            }

            IncreaseResourceAction increaseResourceAction = cardAction as IncreaseResourceAction;
            if (increaseResourceAction.IsResourceProduction)
            {
                TM_PlayerProductionResourceData resource = m_PlayerBoardData.ResourceBank[increaseResourceAction.ResourceType];
                int currentProd = resource.ProductionQuantity;
                int minProd = resource.MinimumProduction;

                // If any production change would drop below the resource's minimum, the card's
                // whole action list becomes empty. For example, production 0 with a change of -1
                // and a minimum of 0 gives -1 < 0.
                if ((currentProd + increaseResourceAction.Value) < minProd)
                {
                    return new List<TM_CardAction>();
                }

                aCardActions.Add(cardAction);
            }
        }

        return aCardActions;
    }

    private List<TM_CardEffect> GetProductionEffects(List<TM_CardEffect> aCardEffects, TM_CardEffect aParentEffect = null)
    {
        List<TM_CardEffect> cardEffects = new List<TM_CardEffect>();

        for (int i = 0; i < aCardEffects.Count; i++)
        {
            TM_CardEffect cardEffect = aCardEffects[i];

            // Only three effect types are handled; all others contribute nothing.
            switch (cardEffect.EffectType)
            {
                case ECardEffect.IncreaseResource:
                    {
                        IncreaseResourceEffect increaseResourceEffect = cardEffect as IncreaseResourceEffect;
                        if (increaseResourceEffect.IsResourceProduction)
                        {
                            TM_PlayerProductionResourceData resource = m_PlayerBoardData.ResourceBank[increaseResourceEffect.ResourceType];
                            int currentProd = resource.ProductionQuantity;
                            int minProd = resource.MinimumProduction;

                            // As in GetProductionActions, a change below the minimum empties the
                            // result of this call. Inside a GainOnTag recursion, this empties only
                            // that effect's contribution.
                            if ((currentProd + increaseResourceEffect.Value) < minProd)
                            {
                                return new List<TM_CardEffect>();
                            }

                            // Inside a GainOnTag, the parent effect is listed instead of the inner
                            // one, so the whole tag-based effect is copied; it is added once for
                            // each inner production effect.
                            if (aParentEffect != null)
                            {
                                cardEffects.Add(aParentEffect);
                            }
                            else
                            {
                                cardEffects.Add(cardEffect);
                            }
                        }
                    }
                    break;
                case ECardEffect.GainOnTag:
                    {
                        GainOnTagEffect gainOnTagEffect = cardEffect as GainOnTagEffect;

                        if (gainOnTagEffect.GainedEffects.Count > 0)
                        {
                            // Recurses into the gained effects with this GainOnTag effect passed
                            // as the parent.
                            cardEffects.AddRange(GetProductionEffects(gainOnTagEffect.GainedEffects, cardEffect));
                        }
                    }
                    break;
                case ECardEffect.StealResource:
                    {
                        StealResourceEffect stealResourceEffect = cardEffect as StealResourceEffect;
                        // Production steals are listed without any minimum check.
                        if (stealResourceEffect.IsResourceProduction)
                        {
                            cardEffects.Add(cardEffect);
                        }
                    }
                    break;
            }
        }

        return cardEffects;
    }

    private void OnCardSelected(int aCardSelected)
    {
        GameActionEvent gameActionEvent = GetActionEvent();

        // Stores the single chosen card id and updates the children at once, before resuming any
        // stored caller. This method is also reached from EvaluateAIValueSpecific.
        gameActionEvent.ChosenCards = new List<int>()
        {
            aCardSelected
        };

        UpdateChildActions(gameActionEvent);

        ConsumeEndOfPlayCallback();
    }

    private void UpdateChildActions(GameActionEvent aGameActionEvent)
    {
        int cardSelected = aGameActionEvent.ChosenCards[0];
        TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);
        // The chosen card's action is fetched from the player's action bank by card id.
        PlayerAction playerAction = playerBoardData.PlayerActionBank.GetRemovedCardPlayerAction(cardSelected);
        List<BaseIncreaseResourcePlayerAction> increaseResourcePlayerActions = playerAction.GetAllChildActionsAndSkipSpecified<BaseIncreaseResourcePlayerAction>(m_PlayerActionTypesToSkip);
        increaseResourcePlayerActions.RemoveAll((BaseIncreaseResourcePlayerAction a) => !a.IsProdResource);

        // Pairs by index: the i-th production increase of the chosen card goes onto the i-th child
        // increase. The chosen card must therefore not have more such actions than this action has
        // children.
        for (int i = 0; i < increaseResourcePlayerActions.Count; i++)
        {
            BaseIncreaseResourcePlayerAction originalIncreaseResource = increaseResourcePlayerActions[i];
            IncreaseResourcePlayerAction copyIncreaseResource = m_IncreaseResourcePlayerActions[i];

            CopyIncreaseResourcePlayerAction(originalIncreaseResource, copyIncreaseResource);
        }

        List<StealResourcePlayerAction> stealResourcePlayerActions = playerAction.GetAllChildActionsAndSkipSpecified<StealResourcePlayerAction>(m_PlayerActionTypesToSkip);
        stealResourcePlayerActions.RemoveAll((StealResourcePlayerAction a) => !a.IsProduction);

        for (int i = 0; i < stealResourcePlayerActions.Count; i++)
        {
            StealResourcePlayerAction originalStealResource = stealResourcePlayerActions[i];
            StealResourcePlayerAction copyStealResource = m_StealResourcePlayerActions[i];

            CopyStealResourcePlayerAction(originalStealResource, copyStealResource);
        }
    }

    private void CopyIncreaseResourcePlayerAction(BaseIncreaseResourcePlayerAction aOriginalIncrease, IncreaseResourcePlayerAction aCopyIncrease)
    {
        // Quantity, resource type and production flag are copied, so the child then repeats the
        // original card's production change.
        aCopyIncrease.SetQuantity(aOriginalIncrease.Quantity);
        aCopyIncrease.SetResourceType(aOriginalIncrease.ResourceType, aOriginalIncrease.IsProdResource);
    }

    private void CopyStealResourcePlayerAction(StealResourcePlayerAction aOriginalSteal, StealResourcePlayerAction aCopySteal)
    {
        // Besides resource type and production flag, the amount, the keep flag and the possible
        // victims are all taken from the original steal.
        aCopySteal.SetResourceType(aOriginalSteal.ResourceType, aOriginalSteal.IsProduction);
        aCopySteal.Amount = aOriginalSteal.Amount;
        aCopySteal.IsKeepResource = aOriginalSteal.IsKeepResource;
        aCopySteal.PossibleVictims = aOriginalSteal.PossibleVictims;
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0;
    }

    public override float EvaluateAIValueSpecific()
    {
        // Create the set of the cards to copy.
        m_CopyProductionCardDataSet = CreateCopyProductionCardDataSet();

        // highestValue starts at 0 and the comparison is strict, so a card is picked only if its
        // summed value is above 0. On a tie, the first card met in the set keeps the pick.
        float highestValue = 0.0f;
        int aiCardToCopy = -1;

        foreach (CopyProductionCardData copyProductionCardData in m_CopyProductionCardDataSet)
        {
            if (!copyProductionCardData.IsCopyable)
            {
                continue;
            }

            float value = 0.0f;

            // Create dummy player actions from the card to evaluate the value of copying it.
            PlayerActionCreationArgs args = new PlayerActionCreationArgs()
            {
                PlayerID = PlayerID,
                CardID = copyProductionCardData.CardId
            };

            // Values come from fresh actions created from the card's listed effects and actions,
            // not from this action's own children.
            for (int i = 0; i < copyProductionCardData.CardEffects.Count; i++)
            {
                PlayerAction copyAction = copyProductionCardData.CardEffects[i].CreatePlayerAction(args);
                value += copyAction.GetAIValue();
            }

            for (int i = 0; i < copyProductionCardData.CardActions.Count; i++)
            {
                PlayerAction copyAction = copyProductionCardData.CardActions[i].CreatePlayerAction(args);

                if (copyAction != null)
                {
                    value += copyAction.GetAIValue();
                }
            }

            if (highestValue < value)
            {
                highestValue = value;
                aiCardToCopy = copyProductionCardData.CardId;
            }
        }

        // When a card is picked, OnCardSelected writes it into the event and sets the children, so
        // the estimate also prepares the action for play.
        if (aiCardToCopy != -1)
        {
            OnCardSelected(aiCardToCopy);
        }

        return highestValue;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        GameActionEvent gameEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, COPY_CARD_PRODUCTION_ACTION_TYPE);

        return gameEvent;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // When the event is handled, the children are set again from the card stored in the event.
        UpdateChildActions(aGameActionEvent);

        if (aCallback != null)
        {
            aCallback();
        }
    }

    private void HandleIncreaseResource(EResourceType aResourceType, bool aIsResourceProduction, int aQuantity, TM_PlayerBoardData aPlayerBoardDataProxy, Action aCallback)
    {
        TM_PlayerProductionResourceData heatData = m_PlayerBoardData.ResourceBank[aResourceType];

        if (aIsResourceProduction)
        {
            heatData.IncrementProductionQuantityValue(aQuantity);
        }
        else
        {
            heatData.IncrementQuantityValue(aQuantity);
        }

        if (aQuantity != 0)
        {
            GameManager.Instance.Game.HUD.PlayerTray.TriggerResourceAnimation(aResourceType, aIsResourceProduction, aIsResourceProduction ? heatData.ProductionQuantity : heatData.Quantity, aQuantity, aCallback);
        }
    }
}
