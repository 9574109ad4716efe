/*
 * Plays a project card from hand. The constructor reads the card's data and turns its non-blue
 * actions, immediate effects and static victory-point effect into child actions. It keeps the
 * card's blue actions, passive effects and non-static victory-point effects aside, because they
 * only take effect once the card is on the board. The AI scores and prices the card from the same
 * data, and the payability check decides whether the card can be played. When the play event is
 * handled, the card is shown for opponents or replays first. Then payment, board updates,
 * played-card notifications and the victory-point animation run in a fixed order, and the caller's
 * callback is appended to the end of the animation sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RentaBex.PlayReal.Game.Domain.GameState;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using DG.Tweening;
using LorvaTor;
using LorvaTor.AchievementModule;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using UnityEngine;

/// <summary>
/// Parent action for playing one card, whose child actions carry the card's immediate effects.
/// </summary>
public class CardPlayerAction : PlayerAction
{
    #region Card Played Events

    /// <summary>
    /// Public delegate field rather than an event, so any code can assign it as well as subscribe
    /// to it; only fired for cards with the Event tag.
    /// </summary>
    public static Action<int, int> OnEventCardPlayed;
    private static void TriggerOnEventCardPlayed(int aPlayerID, int aCardID)
    {
        if (OnEventCardPlayed != null)
        {
            OnEventCardPlayed(aPlayerID, aCardID);
        }
    }

    /// <summary>
    /// Fired once for every card whose play gets past removal from the hand, with the playing
    /// player and the card data.
    /// </summary>
    public static event Action<CardPlayedArgs> OnCardPlayed;
    private static void TriggerOnCardPlayed(CardPlayedArgs aArgs)
    {
        if (OnCardPlayed == null)
            return;
        OnCardPlayed(aArgs);
    }

    #endregion

    #region Variables

    public static GameActionEvent CurrentGameActionEvent;
    // Properties
    public TM_CardData CardData { get; private set; }
    // Game Data
    private List<BlueCardPlayerAction> m_BluePlayerActions = new List<BlueCardPlayerAction>();
    private List<PlayerPassiveEffect> m_PassiveEffects = new List<PlayerPassiveEffect>();
    private List<IncreaseVictoryPointEffect> m_VPEffects = new List<IncreaseVictoryPointEffect>();

    #endregion

    /// <summary>
    /// Child actions are built in a fixed order: first every action not flagged as a blue player
    /// action, then every immediate effect, then a static victory-point effect. Null results from
    /// the card data's factories are skipped for the first two groups but not for the static
    /// victory-point action.
    /// </summary>
    public CardPlayerAction(int aPlayerID, int aCardID) : base(aPlayerID)
    {
        CardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardID);

        PlayerActionCreationArgs playerActionCreationArgs = new PlayerActionCreationArgs()
        {
            PlayerID = aPlayerID,
            CardID = aCardID
        };

        foreach (TM_CardAction action in CardData.Actions)
        {
            if (!action.IsBluePlayerAction)
            {
                PlayerAction playerAction = action.CreatePlayerAction(playerActionCreationArgs);
                if (playerAction != null)
                {
                    AddChildAction(playerAction);
                }
            }
        }
        foreach (TM_CardEffect effect in CardData.ImmediateEffects)
        {
            PlayerAction playerAction = effect.CreatePlayerAction(playerActionCreationArgs);
            if (playerAction != null)
            {
                AddChildAction(playerAction);
            }
        }
        //Set place ocean player actions on the child to non mandatory
        SetChildOceanPlacementNonMandatory();

        // Static victory points become a child action now. Any other kind is stored in m_VPEffects
        // only so that EvaluateAIPoints can estimate it; the real registration in the
        // victory-point bank happens when the play is handled.
        if (CardData.VictoryPointEffect != null)
        {
            if (CardData.VictoryPointEffect.VPEffect == ECardVPEffect.Static)
            {
                PlayerAction playerAction = CardData.VictoryPointEffect.CreatePlayerAction(playerActionCreationArgs);
                AddChildAction(playerAction);
            }
            else
            {
                m_VPEffects.Add(CardData.VictoryPointEffect);
            }
        }

        // Blue actions and passives are only prepared here and are attached to the player's board
        // by HandleGameActionEventAfterCardShown.
        CreateBluePlayerActionsAndPassives();
    }

    /// <summary>
    /// Only blue cards get these. A card of any other colour gets no passive effects here, even if
    /// its data lists some. All of a card's blue actions are wrapped in a single
    /// BlueCardPlayerAction built from the card id, however many of them there are.
    /// </summary>
    private void CreateBluePlayerActionsAndPassives()
    {
        if (CardData.Color == ECardColor.Blue)
        {
            if (CardData.Actions.Exists(ca => ca.IsBluePlayerAction))
            {
                m_BluePlayerActions.Add(new BlueCardPlayerAction(PlayerID, CardData.CardId));
            }

            PlayerActionCreationArgs playerActionCreationArgs = new PlayerActionCreationArgs()
            {
                PlayerID = PlayerID,
                CardID = CardData.CardId
            };

            foreach (TM_CardEffect passiveEffect in CardData.PassiveEffects)
            {
                m_PassiveEffects.Add(passiveEffect.CreatePassiveEffect(playerActionCreationArgs));
            }
        }
    }

    /// <summary>
    /// Builds "localized name (colour label)", for example "Name (Red card label)". A colour other
    /// than red, blue or green leaves the parentheses empty. The event argument is not read.
    /// </summary>
    public override string GetPlayerLogString(GameActionEvent aActionEvent)
    {
        string cardInfo = string.Empty;
        switch (CardData.Color)
        {
            case ECardColor.Red:
                cardInfo += LocalizationInterface.GetLocalizedText("Log/RedCard");
                break;
            case ECardColor.Blue:
                cardInfo += LocalizationInterface.GetLocalizedText("Log/BlueCard");
                break;
            case ECardColor.Green:
                cardInfo += LocalizationInterface.GetLocalizedText("Log/GreenCard");
                break;
        }

        return LocalizationInterface.GetLocalizedText(CardData.GetLocalizedName(false)) + " (" + cardInfo + ")";
    }

    #region Evaluate AI

    /// <summary>
    /// Starts from value per unit of cost, with the cost floored at 1 so that a free or negative
    /// cost cannot divide by zero or flip the sign. It then adds the lasting benefits that take
    /// effect after the card is played. The blue actions and the dynamic victory points are scaled
    /// by GenLeftMultiplier, while the passive effects are added at their own value.
    /// </summary>
    protected override float EvaluateAIPoints()
    {
        float aiPoints = GetAIValue() / Mathf.Max(1, GetAICost());
        // Evaluate Blue Player Actions
        foreach (BlueCardPlayerAction bluePlayerAction in m_BluePlayerActions)
        {
            aiPoints += bluePlayerAction.GetAIPoints() * m_PlayerDynamicValues.GenLeftMultiplier;
        }
        // Evaluate Passive Effects
        foreach (PlayerPassiveEffect passiveEffect in m_PassiveEffects)
        {
            aiPoints += passiveEffect.GetPassiveEffectPointsValue();
        }
        // Evaluate Victory Point Effects
        foreach (IncreaseVictoryPointEffect vpEffect in m_VPEffects)
        {
            switch (vpEffect.VPEffect)
            {
                // Estimated victory points: the value of one point times the points per tag
                // threshold, scaled by the multiplier.
                case ECardVPEffect.ByTag:
                    aiPoints += (m_PlayerDynamicValues.VictoryPointValue * (vpEffect.Value / vpEffect.TagAmount)
                              * m_PlayerDynamicValues.GenLeftMultiplier);
                    break;

                case ECardVPEffect.ByTileType:
                    aiPoints += (m_PlayerDynamicValues.VictoryPointValue * (vpEffect.Value / vpEffect.TileAmount)
                              * m_PlayerDynamicValues.GenLeftMultiplier);
                    break;

                // Card-resource points only count if the resource can actually be added. The flag
                // starts true, so a card with no blue conversion adding that resource type always
                // scores. When several conversions match, the last one checked decides.
                case ECardVPEffect.ByCardResource:
                    bool canIncreaseResource = true;
                    foreach (BlueCardPlayerAction bOption in m_BluePlayerActions)
                    {
                        IEnumerable<PlayerAction> convertResources = bOption.ChildActions.Where(x => x is ConvertResourcePlayerAction);
                        foreach (PlayerAction rOption in convertResources)
                        {
                            IEnumerable<PlayerAction> increaseResources = rOption.ChildActions.Where(x => x is AddResourceToCardPlayerAction);
                            foreach (PlayerAction iOption in increaseResources)
                            {
                                if ((iOption as AddResourceToCardPlayerAction).m_ResourceType == vpEffect.ResourceType)
                                {
                                    canIncreaseResource = rOption.CanPlayAction();
                                }
                            }
                        }
                    }
                    if (canIncreaseResource)
                    {
                        aiPoints += (m_PlayerDynamicValues.VictoryPointValue * (vpEffect.Value / vpEffect.CardResourceAmount)
                                  * m_PlayerDynamicValues.GenLeftMultiplier);
                    }
                    break;

                // These two kinds add the full value with no divisor.
                case ECardVPEffect.ByCapital:
                case ECardVPEffect.ByCommercialDistrict:
                    aiPoints += m_PlayerDynamicValues.VictoryPointValue * vpEffect.Value
                              * m_PlayerDynamicValues.GenLeftMultiplier;
                    break;
            }
        }
        return aiPoints;
    }

    /// <summary>
    /// For AI players, cards 185 and 73 are refused outright. Every player must also be able to pay
    /// and meet all requirements.
    /// </summary>
    protected override bool EvaluateCanPlayActionSpecific()
    {
        // The AI is not allowed to play certain cards
        TM_Player player = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID);
        if (player.Agent is TM_AIAgent)
        {
            int currentCardID = CardData.CardId;

            if (currentCardID == 185)
            {
                return false;
            }

            if (currentCardID == 73)
            {
                return false;
            }
        }

        return IsPlayerAbleToPurchaseCard() && AreCardsRequirementsMet();
    }

    /// <summary>
    /// True when the card has no requirements; otherwise the first invalid requirement ends the
    /// loop.
    /// </summary>
    private bool AreCardsRequirementsMet()
    {
        foreach (TM_CardRequirement requirement in CardData.Requirements)
        {
            if (!requirement.IsValid())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Works out the mega-credit cost left after the AI spends titanium (Space tag), then steel
    /// (Building tag), then heat (if heat payment is enabled). Each step starts from what the
    /// previous one left. The planned amounts are recorded in the action event's ResourcesToSpend,
    /// so HandleGameActionEvent later pays with exactly these resources.
    /// </summary>
    protected override float EvaluateAICostSpecific()
    {
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        // The same event instance is filled in by each of the resource steps below.
        GameActionEvent gameActionEvent = GetActionEvent();

        int cardCost = ActionCostEvaluator.GetCardCost(PlayerID, CardData.CardId);
        int resourceSpendAmount = 0;
        //Tool for converting a card cost with Heat, Steel or Titanium bonus
        if (CardData.Tags.Contains(ETagType.Space))
        {
            resourceSpendAmount = GetAIConvertedResourceAmount(EResourceType.Titanium, cardCost);
            cardCost -= game.GetPlayerResourceToMegaCreditValue(PlayerID, EResourceType.Titanium, resourceSpendAmount);
            if (resourceSpendAmount != 0)
            {
                gameActionEvent.ResourcesToSpend.AddOrUpdate(EResourceType.Titanium, false, resourceSpendAmount);
            }
        }
        if (CardData.Tags.Contains(ETagType.Building))
        {
            resourceSpendAmount = GetAIConvertedResourceAmount(EResourceType.Steel, cardCost);
            cardCost -= game.GetPlayerResourceToMegaCreditValue(PlayerID, EResourceType.Steel, resourceSpendAmount);
            if (resourceSpendAmount != 0)
            {
                gameActionEvent.ResourcesToSpend.AddOrUpdate(EResourceType.Steel, false, resourceSpendAmount);
            }
        }
        if (m_PlayerBoardData.PassiveValues.CanPayWithHeat)
        {
            resourceSpendAmount = GetAIConvertedResourceAmount(EResourceType.Heat, cardCost);
            cardCost -= game.GetPlayerResourceToMegaCreditValue(PlayerID, EResourceType.Heat, resourceSpendAmount);
            if (resourceSpendAmount != 0)
            {
                gameActionEvent.ResourcesToSpend.AddOrUpdate(EResourceType.Heat, false, resourceSpendAmount);
            }
        }

        return cardCost;
    }

    /// <summary>
    /// The amount is capped by what the player may spend: an allowance from
    /// ExtraResourcesAllowedToSpend if one exists, otherwise the bank quantity.
    /// </summary>
    private int GetAIConvertedResourceAmount(EResourceType aResourceType, int aCost)
    {
        // Resource AI logic.
        //	Easy --> Always convert (use what you have, exhaust titanium/steel reserves)
        //	Medium --> Always convert (use what you have, exhaust titanium/steel reserves)
        //	Hard --> Always convert (use what you have, exhaust titanium/steel reserves)
        //	Other levels --> Use pure MC
        int maxAllowedAmount = GetMaximumAllowedAmount(aResourceType);
        int aiOptimalAmountToSpend = GetAIOptimalAmountToSpendForReduction(aCost, aResourceType);
        return Math.Min(maxAllowedAmount, aiOptimalAmountToSpend);
    }

    /// <summary>
    /// The rate is the base mega-credit value of one unit plus the player's passive bonus for that
    /// resource. The division truncates, so a cost of 20 at a rate of 3 gives 6 units and never
    /// overpays. Difficulty levels other than the three listed spend none.
    /// </summary>
    private int GetAIOptimalAmountToSpendForReduction(int aCardCost, EResourceType aResourceType)
    {
        int resourceConvertion = MonoSingleton<GameManager>.Instance.DataSet.ConversionDataSet.GetMegaCreditConversionByResourceType(aResourceType);
        resourceConvertion += m_PlayerPassiveValues.GetResourceBonusValue(aResourceType);
        TM_Player playerData = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID);
        // This cast yields null for a non-AI agent, so the method is only meant for AI-controlled
        // players.
        TM_AIAgent aiPlayer = playerData.PlayingAgent as TM_AIAgent;
        switch (aiPlayer.AILevel)
        {
            case EAILevel.Easy:
            case EAILevel.Medium:
            case EAILevel.Hard:
                return aCardCost / resourceConvertion;
            default:
                return 0;
        }
    }

    public override float EvaluateAIValueSpecific()
    {
        float aiValue = 0f;

        foreach (ETagType tagType in CardData.Tags)
        {
            aiValue += m_PlayerDynamicValues.GetBonusByTagType(tagType);
        }
        return aiValue;
    }

    #endregion

    /// <summary>
    /// Checks affordability greedily. Mega-credits are taken first, then steel for Building cards,
    /// then titanium for Space cards only if something is still owed, then heat if allowed. For
    /// example, a cost of 25 with 10 mega-credits leaves 15; if the steel's mega-credit value is 8,
    /// 7 remains and the check continues.
    /// </summary>
    private bool IsPlayerAbleToPurchaseCard()
    {
        int cardCost = ActionCostEvaluator.GetCardCost(PlayerID, CardData.CardId);
        TM_PlayerProductionResourceData playerResourceData = m_PlayerBoardData.ResourceBank[EResourceType.MegaCredit];

        cardCost -= playerResourceData.Quantity;

        // Returns early when mega-credits alone cover the cost, so the other resources are not
        // looked up.
        if (cardCost <= 0)
        {
            return true;
        }

        // Check if payment exceed money amount
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        int resourceAmountToMegaCreditSpend = 0;

        if (CardData.Tags.Contains(ETagType.Building))
        {
            resourceAmountToMegaCreditSpend = GetMaximumAllowedAmount(EResourceType.Steel);
            cardCost -= game.GetPlayerResourceToMegaCreditValue(PlayerID, EResourceType.Steel, resourceAmountToMegaCreditSpend);
        }

        if (cardCost > 0 && CardData.Tags.Contains(ETagType.Space))
        {
            resourceAmountToMegaCreditSpend = GetMaximumAllowedAmount(EResourceType.Titanium);
            cardCost -= game.GetPlayerResourceToMegaCreditValue(PlayerID, EResourceType.Titanium, resourceAmountToMegaCreditSpend);
        }

        if (m_PlayerBoardData.PassiveValues.CanPayWithHeat)
        {
            resourceAmountToMegaCreditSpend = GetMaximumAllowedAmount(EResourceType.Heat);
            cardCost -= game.GetPlayerResourceToMegaCreditValue(PlayerID, EResourceType.Heat, resourceAmountToMegaCreditSpend);
        }

        return cardCost <= 0;
    }

    /// <summary>
    /// An entry in ExtraResourcesAllowedToSpend for the resource type replaces the bank quantity.
    /// SingleOrDefault throws if two entries share a type. With no entry it returns a default pair
    /// whose Key is null, which leads to the bank fallback.
    /// </summary>
    private int GetMaximumAllowedAmount(EResourceType aResourceType)
    {
        KeyValuePair<TM_ResourceData, int> resource = ExtraResourcesAllowedToSpend.SingleOrDefault(r => r.Key.ResourceType == aResourceType);
        if (resource.Key != null)
        {
            return ExtraResourcesAllowedToSpend[resource.Key];
        }

        return m_PlayerBoardData.ResourceBank[aResourceType].Quantity;
    }

    #region Get GameEvent and Handle

    /// <summary>
    /// The event records the acting player, the user currently allowed to play, and a one-element
    /// card list that the handlers read at index 0.
    /// </summary>
    public override GameActionEvent CreateActionEventSpecific()
    {
        return new GameActionEvent(PlayerID, MonoSingleton<GameManager>.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.PlayCard)
        {
            Cards = new List<int>() { CardData.CardId }
        };
    }

    /// <summary>
    /// No extra input is asked for: the payment split is read from the event's ResourcesToSpend.
    /// </summary>
    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }

    /// <summary>
    /// The card is read from the event rather than from CardData. The rest of the handling is
    /// deferred until the card has been shown, or runs at once when no screen is shown.
    /// </summary>
    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        int cardId = aGameActionEvent.Cards[0];
        TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(cardId);
        TM_PlayerBoardData playerBoard = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);

        Action showCardCallback = () =>
        {
            HandleGameActionEventAfterCardShown(aGameActionEvent, aCallback);
        };

        ShowPlayerCardOnScreen(playerBoard, cardData, showCardCallback);
    }

    /// <summary>
    /// The order of steps matters. The card is removed from hand before payment so a failed removal
    /// stops before anything is paid. Payment reads the temporary discounts, which are reset only
    /// after it. The victory-point effect is registered before the totals are recalculated for the
    /// animation.
    /// </summary>
    private void HandleGameActionEventAfterCardShown(GameActionEvent aGameActionEvent, Action aCallback)
    {
        int cardId = aGameActionEvent.Cards[0];
        TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(cardId);
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        TM_PlayerBoardData playerBoard = game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);

        //Create Sequence Animation
        Sequence sequence = DOTween.Sequence();

        // Hold Card Resource
        if (cardData.CanHoldResource)
        {
            // The card's held resource is added before the hand-removal check, so it is added even
            // when the method then bails out.
            playerBoard.AddResourceToCard(cardId, cardData.HeldResource);
        }

        // A negative index means the card was not in hand; the caller's callback is still invoked
        // so the action flow does not stall.
        int cardRemovedIndex = playerBoard.RemoveCardFromHand(cardId);
        if (cardRemovedIndex < 0)
        {
            Debug.LogError("Card could not be removed: " + cardId + ", skipping action");
            if (aCallback != null)
            {
                aCallback();
            }

            return;
        }

        // Pay For Card
        HUDScreen hudScreen = game.HUD;
        TM_Player player = game.GameInfo.GetPlayerWithLocalId(PlayerID);
        PayForAction(aGameActionEvent, cardId, playerBoard.ResourceBank, sequence, hudScreen.PlayerTray, player);
        playerBoard.AddCardToUsedCards(cardId);

        // Update Tag Bank
        playerBoard.TagBank.AddTagsBasedOnCard(cardData);

        //Add Blue Player Actions
        foreach (BlueCardPlayerAction blueCardAction in m_BluePlayerActions)
        {
            // Blue actions become available on the board only now that the card is paid for and in
            // play.
            playerBoard.PlayerActionBank.AddAction(blueCardAction, PlayerActionBank.EPlayerActionCategory.AvailableActions);
        }

        //Add Passive Actions
        foreach (PlayerPassiveEffect passiveEffect in m_PassiveEffects)
        {
            playerBoard.PassiveEffectBank.AddPassiveEffect(passiveEffect);
            // Each passive effect is added to the bank before its Initialize call.
            passiveEffect.Initialize();
        }

        // Records this action instance, including its stored blue actions, passives and
        // victory-point effects, in the player's play history.
        playerBoard.CardPlayerActionHistory.Add(this);

        hudScreen.PlayerTabs.UpdatePlayer(aGameActionEvent.PlayerLocalID);

        // Check for Event Cards
        if (cardData.Tags.Exists(t => t == ETagType.Event))
        {
            TriggerOnEventCardPlayed(aGameActionEvent.PlayerLocalID, cardData.CardId);
        }

        // Trigger Card Played even for Victory Point obtention
        CardPlayedArgs cardPlayedArgs = new CardPlayedArgs() { PlayerID = PlayerID, CardData = cardData };
        TriggerOnCardPlayed(cardPlayedArgs);

        // Remove any temporal discounts
        playerBoard.PassiveValues.ResetTemporaryCardDiscount();
        playerBoard.PassiveValues.ResetTemporaryGlobalParameterDiscount();

        // Victory Points Calculation
        if (cardData.VictoryPointEffect != null)
        {
            // Only used to choose the animation variant; a zero or negative value animates as no
            // increase.
            bool isVPEffectIncreaseVictoryPoint = cardData.VictoryPointEffect.Value > 0;
            m_PlayerBoardData.VictoryPointBank.AddVictoryPointEffect(cardData.VictoryPointEffect, cardData.CardId);
            // Get the victory point animation sequence
            bool displayAddedVictoryPoints = !(game.GameInfo.GetPlayerWithLocalId(aGameActionEvent.PlayerLocalID).PlayingAgent is TM_AIAgent);
            sequence.Append(hudScreen.PlayerTray.GetVictoryPointsAnimationSequence(playerBoard.VictoryPointBank.CalculateVictoryPoints(displayAddedVictoryPoints), isVPEffectIncreaseVictoryPoint));
        }

        // Callback once action finished
        sequence.AppendCallback(() =>
        {
            if (aCallback != null)
            {
                aCallback();
            }
        });
    }

    /// <summary>
    /// GetCardCost is given the steel, titanium and heat already chosen and returns the
    /// mega-credits still owed. All four amounts are negated and added to the bank. For example, a
    /// cost of 20 paid with steel worth 12 leaves 8 to deduct as -8 mega-credits.
    /// </summary>
    private static void PayForAction(GameActionEvent aGameActionEvent, int aCardID, TM_PlayerResourceDataBank aPlayerResourceBank, Sequence aSequence, HUD_PlayerTray aPlayerTray, TM_Player aPlayer)
    {
        int steelSpent = aGameActionEvent.GetResourceToSpend(EResourceType.Steel);
        int titaniumSpent = aGameActionEvent.GetResourceToSpend(EResourceType.Titanium);
        int heatSpent = aGameActionEvent.GetResourceToSpend(EResourceType.Heat);
        int megacreditsSpent = -ActionCostEvaluator.GetCardCost(aGameActionEvent.PlayerLocalID, aCardID, steelSpent, titaniumSpent, heatSpent);

        steelSpent = -steelSpent;
        titaniumSpent = -titaniumSpent;
        heatSpent = -heatSpent;

        // Increment quantity of megaCredit
        aPlayerResourceBank[EResourceType.MegaCredit].IncrementQuantityValue(megacreditsSpent);
        aPlayerResourceBank[EResourceType.Steel].IncrementQuantityValue(steelSpent);
        aPlayerResourceBank[EResourceType.Titanium].IncrementQuantityValue(titaniumSpent);
        aPlayerResourceBank[EResourceType.Heat].IncrementQuantityValue(heatSpent);

        // Spending Resources Animations
        if (megacreditsSpent != 0)
        {
            // Joined rather than appended, so the spending animations play together.
            aSequence.Join(aPlayerTray.GetResourceAnimationSequence(EResourceType.MegaCredit, false, aPlayerResourceBank[EResourceType.MegaCredit].Quantity, megacreditsSpent));
        }
        if (steelSpent != 0)
        {
            aSequence.Join(aPlayerTray.GetResourceAnimationSequence(EResourceType.Steel, false, aPlayerResourceBank[EResourceType.Steel].Quantity, steelSpent));
        }
        if (titaniumSpent != 0)
        {
            aSequence.Join(aPlayerTray.GetResourceAnimationSequence(EResourceType.Titanium, false, aPlayerResourceBank[EResourceType.Titanium].Quantity, titaniumSpent));
        }
        if (heatSpent != 0)
        {
            aSequence.Join(aPlayerTray.GetResourceAnimationSequence(EResourceType.Heat, false, aPlayerResourceBank[EResourceType.Heat].Quantity, heatSpent));
        }

        // Check achievement condition
        if (megacreditsSpent == 0 && !TM_TutorialManager.Instance.IsTutorialActive() && !aPlayer.IsOpponent())
        {
            MonoSingleton<AchievementManager>.Instance.ActivateAchievement(EAchievementList.ItsASteal);
        }
    }

    /// <summary>
    /// The card is shown on screen only for opponents or replays, and never while a game is
    /// reloading. The continuation is passed to the screen instead of being called here. Otherwise
    /// the continuation runs at once.
    /// </summary>
    private void ShowPlayerCardOnScreen(TM_PlayerBoardData playerBoard, TM_CardData cardData, Action aCallback)
    {
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        TM_Player player = game.GameInfo.GetPlayerWithLocalId(playerBoard.PlayerLocalID);

        GameFlow gameFlow = game.GameFlow;
        bool animateCardInfo = cardData != null && !gameFlow.IsReloadingGame;
        if (animateCardInfo && (player.IsOpponent() || gameFlow.IsReplay))
        {
            ShowOpponentCardInitInfo screenInitInfo = new ShowOpponentCardInitInfo(PlayerID, cardData.CardId, false, string.Empty, aCallback);
            MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.ShowOpponentCardScreen, string.Empty, screenInitInfo);
        }
        else
        {
            if (aCallback != null)
            {
                aCallback();
            }
        }
    }

    #endregion

    #region Replay Logging

    public override string GetActionNameInfo()
    {
        return LocalizationInterface.GetLocalizedText("Log/Card") + ": " + CardData.GetLocalizedName(true);
    }

    #endregion

    /// <summary>
    /// Only direct children that are currently mandatory are changed. Ocean placements nested
    /// deeper stay as they are.
    /// </summary>
    private void SetChildOceanPlacementNonMandatory()
    {
        var oceanPlacementActions = ChildActions.Where(
                childAction => childAction.IsMandatory).OfType<PlaceOceanTilePlayerAction>();
        foreach (var oceanPlacement in oceanPlacementActions)
        {
            oceanPlacement.IsMandatory = false;
        }
    }
}
