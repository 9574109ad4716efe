/*
 * Abstract base action that places a tile on the hex board. Candidate slots come from a
 * TilePlacementController using the placement rule and fixed locations. A human picks a slot by
 * touch, or the AI scores the slots and takes the best one. For human input, AskUserForInput
 * highlights valid slots and listens for touch-up; a touch on a highlighted tile writes that tile
 * into the action event, unhighlights the board, unsubscribes and consumes the stored callback.
 * HandleGameActionEvent then resolves the tile and builds a DOTween sequence with the camera
 * moves, visual placement, bonuses and the OnTilePlaced notification; when a game is reloading,
 * these steps run at once instead.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using RentaBex.PlayReal.Plugin;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using Eppy;
using LorvaTor;
using LorvaTor.InputModule;
using LorvaTor.ScreenModule;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public abstract class PlaceTilePlayerAction : PlayerAction {

    /// <summary>
    /// Seconds used both for camera moves and for the pauses around the placement in
    /// HandleGameActionEvent.
    /// </summary>
    private const float SEQUENCE_DELAY = 0.5f;

    /// <summary>
    /// Restricts the slots the controller returns for _TilePlacementRule; filled only by the
    /// AddTileAction constructor and empty otherwise.
    /// </summary>
    protected List<EGridTileLocationName> _FixedLocations = new List<EGridTileLocationName>();
    protected EGridTileType _GridTileType;
    protected ETilePlacementRules _TilePlacementRule;

    protected TilePlacementController _TilePlacementController;

    /// <summary>
    /// Static notification raised after every handled placement with the player's local ID and this
    /// action's _GridTileType, not the tile type carried by the event.
    /// </summary>
    public static System.Action<int, EGridTileType> OnTilePlaced;
    /// <summary>
    /// Stays -1 unless the tile-ID constructor resolved its tile; it is the TileID put into events
    /// created by CreateActionEventSpecific.
    /// </summary>
    private int m_TileID = -1;
    /// <summary>
    /// Set to false only together with m_TileID; PlaceTile then skips GiveTilePlacementBonus,
    /// because the constructor already turned the slot's bonuses into child actions.
    /// </summary>
    private bool m_IsTileIDUnset = true;

    /// <summary>
    /// Static and shared by all placement actions; while a tutorial is active and it holds IDs,
    /// only these tiles are highlighted and the rule is ignored.
    /// </summary>
    public static List<int> TutorialForcedIds = new List<int>();

    /// <summary>
    /// Every other constructor chains here, so the controller always exists and is bound to this
    /// player.
    /// </summary>
    public PlaceTilePlayerAction(int aPlayerID) : base(aPlayerID) {
        _TilePlacementController = new TilePlacementController(aPlayerID);
    }

    public PlaceTilePlayerAction(int aPlayerID, AddTileAction aAddTileAction) : this(aPlayerID) {
        // AddTileAction is the parent of all the TilePlacementAction so we get our values from there
        _TilePlacementRule = aAddTileAction.TilePlacementRules;
        _GridTileType = aAddTileAction.TileType;

        // Elements are added to this action's own list, so later changes to the AddTileAction's
        // list do not reach this action.
        for (int i = 0; i < aAddTileAction.FixedTileLocations.Count; ++i) {
            _FixedLocations.Add(aAddTileAction.FixedTileLocations[i]);
        }
    }

    /// <summary>
    /// Preset-tile constructor: each placement bonus of the slot becomes a child action instead of
    /// being granted at handling time. An ID of -1 makes TryGetTileInfo fail, so no children are
    /// added and the tile stays unset. Bonus types without a case, such as MegaCredit-like extras,
    /// are ignored here.
    /// </summary>
    public PlaceTilePlayerAction(int aPlayerID, int aTileID): this(aPlayerID) {
        Tuple<HexagonalBoardTile, TM_GridSlotTileData> tileInfo;
        if(TryGetTileInfo(aTileID, out tileInfo)){
            Dictionary<EBonusType, int> placementBonuses = tileInfo.Item2.GetPlacementBonusesCounts();
            foreach( var placementBonus in placementBonuses){
                switch(placementBonus.Key){
                    case EBonusType.Card:{
                        DrawCardPlayerAction drawCardPlayerAction = new DrawCardPlayerAction(aPlayerID, placementBonus.Value);
                        AddChildAction(drawCardPlayerAction);
                        break;
                    }
                    case EBonusType.HeatProduction:
                    case EBonusType.Steel:
                    case EBonusType.Titanium:
                    case EBonusType.Plant:{
                        bool isInProduction = false;
                        // Only HeatProduction raises production; Steel, Titanium and Plant add to
                        // the stock.
                        if(placementBonus.Key == EBonusType.HeatProduction) isInProduction = true;

                        EResourceType resourceType = BonusTypeHelper.GetCorrespondingResourceType(placementBonus.Key);
                        IncreaseResourcePlayerAction increaseResourcePlayerAction = new IncreaseResourcePlayerAction(aPlayerID, resourceType, isInProduction, placementBonus.Value);
                        AddChildAction(increaseResourcePlayerAction);
                        break;
                    }
                    case EBonusType.Temperature:{
                        IncreaseGlobalParameterPlayerAction increaseGlobalParameterPlayerAction = new IncreaseGlobalParameterPlayerAction(aPlayerID, EGlobalParameter.TemperatureLevel, placementBonus.Value);
                        AddChildAction(increaseGlobalParameterPlayerAction);
                        break;
                    }
                    case EBonusType.WaterTile:{
                        // A water-tile bonus becomes a separate ocean placement with no preset
                        // tile, so that player still picks where it goes.
                        PlaceOceanTilePlayerAction placeOceanTilePlayerAction = new PlaceOceanTilePlayerAction(aPlayerID);
                        AddChildAction(placeOceanTilePlayerAction);
                        break;
                    }
                }
            }
            m_TileID = aTileID;
            m_IsTileIDUnset = false;
        }
    }

    /// <summary>
    /// Input is needed only when the event has no tile (TileID -1) and the location is neither
    /// PhobosSpaceHaven nor GanymedeColony; those two locations complete without input even with
    /// TileID -1.
    /// </summary>
    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent) {
         var tileLoc = (EGridTileLocationName)aGameActionEvent.TilePlacement.TileLocationName;
        return aGameActionEvent.TilePlacement.TileID == -1 && tileLoc != EGridTileLocationName.PhobosSpaceHaven && tileLoc != EGridTileLocationName.GanymedeColony;
    }

    /// <summary>
    /// Builds the event with type code 6, carrying m_TileID (-1 unless preset) and _GridTileType; a
    /// -1 ID is later filled in by UpdateActionEvent.
    /// </summary>
    public override GameActionEvent CreateActionEventSpecific() {
        int localAllowedUserId = MonoSingleton<GameManager>.Instance.Game.GameInfo.UserAllowedToPlayLocalID;

        return new GameActionEvent(PlayerID,
                                         localAllowedUserId,
                                         6) {
            TilePlacement = new TilePlacementInfo(m_TileID, (int)_GridTileType)
        };
    }

    /// <summary>
    /// The callback must be stored before subscribing, because HandleOnTouchUpEvent consumes it as
    /// soon as a valid tile is touched.
    /// </summary>
    public override void AskUserForInput(System.Action aCallback) {
        SetEndOfPlayCallback(aCallback);
        HighlightAllAvailableTilesForPlacement();
        MonoSingleton<InputManager>.Instance.OnTouchUpTrigger += HandleOnTouchUpEvent;
    }

    /// <summary>
    /// The action is playable when the rule yields at least one slot on the evaluable board data;
    /// tutorial exclusions are not applied here.
    /// </summary>
    protected override bool EvaluateCanPlayActionSpecific() {
        TM_GameBoardData gameBoardData = GetEvaluableGameData().BoardData;
        List<TM_GridSlotTileData> availableTileSlots = _TilePlacementController.GetTilesByRule(_TilePlacementRule, gameBoardData, _FixedLocations);
        return availableTileSlots.Any();
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, System.Action aCallback) {
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        Tuple<HexagonalBoardTile, TM_GridSlotTileData> tileInfo;
        // An unresolved tile, i.e. TileID -1, changes nothing and only resumes the caller.
        if (TryGetTileInfo(aGameActionEvent.TilePlacement.TileID, out tileInfo) == false) {
            if (aCallback != null) {
                aCallback();
            }
            return;
        }

        Sequence animationSequence = null;
        // Reloading builds no sequence, so PlaceTile and its bonuses run synchronously and the
        // callback fires at once.
        if (!game.GameFlow.IsReloadingGame) {
            animationSequence = DOTween.Sequence();

            bool isCurrentPlayerTurn = aGameActionEvent.PlayerLocalID == game.GameInfo.GetMyPlayer().LocalID;

            // The camera moves only when planet shift is enabled and the move is not the local
            // player's own live action: a replay, an online opponent's turn, or an AI agent's
            // turn.
            bool shouldCameraMove = MonoSingleton<ApplicationManager>.Instance.Configuration.Settings.DoEnablePlanetShift
                                        && (game.GameFlow.IsReplay || (game.GameInfo.IsOnline && !isCurrentPlayerTurn) || (game.GameInfo.GetPlayerWithLocalId(aGameActionEvent.PlayerLocalID).Agent is TM_AIAgent));
            // Captured before any step is queued so the closing move returns the camera to where
            // it started.
            Vector3 oldCamTargetPosition = game.CameraController._camTarget.position;
            // With a camera move, the timeline is: 0.5 s move to the tile, 0.5 s pause, 0.5 s
            // pause, placement and bonus animations, 0.5 s pause, 0.5 s move back. Without one,
            // only the single 0.5 s pause comes before the placement.
            if (shouldCameraMove) {
                Sequence goToTileSequence = game.CameraController.MoveToSequence(tileInfo.Item1.gameObject.transform.position, SEQUENCE_DELAY, null);
                animationSequence.Append(goToTileSequence).AppendInterval(SEQUENCE_DELAY);
            }
            animationSequence.AppendInterval(SEQUENCE_DELAY);

            PlaceTile(aGameActionEvent, tileInfo, animationSequence);

            if (shouldCameraMove) {
                Sequence returnToTileSequence = game.CameraController.MoveToSequence(oldCamTargetPosition, SEQUENCE_DELAY, null);
                animationSequence.AppendInterval(SEQUENCE_DELAY).Append(returnToTileSequence);
            }
        }
        else {
            PlaceTile(aGameActionEvent, tileInfo, animationSequence);
        }

        // The callback is queued last so the caller resumes only after every animation, including
        // the camera return, has played.
        if (aCallback != null) {
            if (animationSequence != null) {
                animationSequence.AppendQueuedCallback(aCallback.Invoke);
            }
            else {
                aCallback();
            }
        }
    }

    /// <summary>
    /// Private overload. The visual and data placement and OnTilePlaced are queued on the sequence
    /// when there is one, but the bonus methods change player data immediately and only append
    /// their animations.
    /// </summary>
    void PlaceTile(GameActionEvent aGameActionEvent, Tuple<HexagonalBoardTile, TM_GridSlotTileData> aTileInfo, Sequence aAnimationSequence) {
        EGridTileType tileType = (EGridTileType)aGameActionEvent.TilePlacement.TileType;
        
        if (aAnimationSequence != null) {
            aAnimationSequence.AppendQueuedCallback(() => PlaceTile(aGameActionEvent.PlayerLocalID, tileType, aTileInfo.Item1, aTileInfo.Item2));
        }
        else {
            PlaceTile(aGameActionEvent.PlayerLocalID, tileType, aTileInfo.Item1, aTileInfo.Item2);
        }

        // Reserved for player tiles do not give players tile placement bonuses
        if (tileType != EGridTileType.ReservedForPlayer) {
            GiveAdjacentWaterTileBonus(aGameActionEvent.PlayerLocalID, aTileInfo.Item1, aAnimationSequence);

            if (m_IsTileIDUnset) {
                GiveTilePlacementBonus(aGameActionEvent.PlayerLocalID, aTileInfo.Item2, aAnimationSequence);
            }
        }

        if (OnTilePlaced != null) {
            if (aAnimationSequence != null) {
                aAnimationSequence.AppendQueuedCallback(() => OnTilePlaced(aGameActionEvent.PlayerLocalID, _GridTileType));
            }
            else {
                OnTilePlaced(aGameActionEvent.PlayerLocalID, _GridTileType);
            }
        }
    }

    /// <summary>
    /// Ocean and Flooding both use the ocean visual; any other type is tinted with the owner's main
    /// color. The slot data is updated before RaiseTilePlacedEvent, so listeners already see the
    /// placed tile.
    /// </summary>
    public void PlaceTile(int aPlayerLocalID, EGridTileType aTileType, HexagonalBoardTile aTile, TM_GridSlotTileData aTileData) {
        switch (aTileType) {
            case EGridTileType.Ocean:
            case EGridTileType.Flooding: {
                aTile.SetAsOceanTile();
                break;
            }
            default: {
                TM_PlayerBoardData playerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerLocalID);
                PlayerColorDefinition playerColorDefinition = MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorDefinition(playerBoardData.PlayerColor);
                aTile.SetAsTileType(aTileType, playerColorDefinition.MainColor, aPlayerLocalID);
                break;
            }
        }
        aTileData.PlaceTile(new TM_GridTileData(aTileType, aPlayerLocalID));
		TM_GridSlotTileData.RaiseTilePlacedEvent(aTileData);
    }

    /// <summary>
    /// Adds the MegaCredit bonus for water tiles around aTile. A zero bonus returns early with no
    /// animation; otherwise the HUD animation gets the new quantity and the delta, followed by a
    /// 0.25 s pause.
    /// </summary>
    public void GiveAdjacentWaterTileBonus(int aPlayerLocalID, HexagonalBoardTile aTile, Sequence aAnimationSequence) {
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        int bonus = game.GameData.GetMCBonusFromAdjacentWaterTiles(aTile);

        if (bonus == 0) {
            return;
        }

        TM_PlayerProductionResourceData resourceData = game.GameData.GetPlayerBoardData(aPlayerLocalID).ResourceBank[EResourceType.MegaCredit];
        resourceData.IncrementQuantityValue(bonus);

        if (aAnimationSequence != null) {
            aAnimationSequence.Append(game.HUD.PlayerTray.GetResourceAnimationSequence(EResourceType.MegaCredit, false, resourceData.Quantity, bonus));
            aAnimationSequence.AppendInterval(0.25f);
        }
    }


    /// <summary>
    /// Mirror of GiveAdjacentWaterTileBonus with the bonus negated; e.g. a bonus of 2 subtracts 2
    /// MegaCredits and animates -2.
    /// </summary>
    public void RemoveAdjacentWaterTileBonus(int aPlayerLocalID, HexagonalBoardTile aTile, Sequence aAnimationSequence) {
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        int bonus = -game.GameData.GetMCBonusFromAdjacentWaterTiles(aTile);

        if (bonus == 0) {
            return;
        }

        TM_PlayerProductionResourceData resourceData = game.GameData.GetPlayerBoardData(aPlayerLocalID).ResourceBank[EResourceType.MegaCredit];
        resourceData.IncrementQuantityValue(bonus);

        if (aAnimationSequence != null) {
            aAnimationSequence.Append(game.HUD.PlayerTray.GetResourceAnimationSequence(EResourceType.MegaCredit, false, resourceData.Quantity, bonus));
            aAnimationSequence.AppendInterval(0.25f);
        }
    }

    /// <summary>
    /// Grants a slot's placement bonuses directly to player data, appending HUD animations when a
    /// sequence exists. WaterTile bonuses are left to GiveAdjacentWaterTileBonus, and unlisted
    /// types do nothing.
    /// </summary>
    public void GiveTilePlacementBonus(int aPlayerLocalID, TM_GridSlotTileData aTileData, Sequence aAnimationSequence) {
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        TM_PlayerBoardData playerBoardData = game.GameData.GetPlayerBoardData(aPlayerLocalID);
        Dictionary<EBonusType, int> placementBonuses = aTileData.GetPlacementBonusesCounts();

        foreach (KeyValuePair<EBonusType, int> placementBonus in placementBonuses) {
            switch (placementBonus.Key) {
                case EBonusType.Card:
                    // Cards are not drawn during the FinalPlantConversion phase.
                    if (game.GameFlow.CurrentPhase == EStateMachine.FinalPlantConversion) {
                        break;
                    }

                    // With an empty action deck, nothing is drawn; the popup appears only during
                    // live play, not while reloading.
                    if (game.GameData.CountRemaningActionCard() == 0) {
                        if (!game.GameFlow.IsReloadingGame) {
                            string message = string.Format(LorvaTor.Localization.LocalizationInterface.GetLocalizedText("GameMessage/NoCardsDraw"));
                            GenericPopup.Show(EGenericPopupPreset.YesOnly, message, new GenericPopupInfo());
                        }
                        break;
                    }

                    // Draws as many cards as the bonus value and passes the new hand size to the
                    // animation.
                    List<int> cardList = game.GameData.DrawActionCards(placementBonus.Value);                    
                    playerBoardData.AddCardsToHand(cardList);

                    if (aAnimationSequence != null) {
                        aAnimationSequence.Append(game.HUD.PlayerTray.GetReceiveHandCardsSequence(placementBonus.Value, playerBoardData.HandCards.Count));
                    }                    
                    break;
                case EBonusType.HeatProduction:
                case EBonusType.Steel:
                case EBonusType.Titanium:
                case EBonusType.Plant:
                    bool isInProduction = false;
                    if (placementBonus.Key == EBonusType.HeatProduction) isInProduction = true;

                    EResourceType resourceType = BonusTypeHelper.GetCorrespondingResourceType(placementBonus.Key);
                    TM_PlayerProductionResourceData resourceData = playerBoardData.ResourceBank[resourceType];
                    // HeatProduction raises production; the other three types raise the stock
                    // quantity.
                    if (isInProduction)
                    {
                        resourceData.IncrementProductionQuantityValue(placementBonus.Value);
                    }
                    else
                    {
                        resourceData.IncrementQuantityValue(placementBonus.Value);
                    }
                    if (aAnimationSequence != null){
                        aAnimationSequence.Append(game.HUD.PlayerTray.GetResourceAnimationSequence(resourceType, isInProduction, resourceData.Quantity, placementBonus.Value));
                    }
                    break;
                case EBonusType.Temperature:

                    // At maximum temperature, nothing happens, including no terraforming rating
                    // gain; otherwise temperature, its bar and the rating all rise by the bonus
                    // value.
                    if (!game.GameData.TemperatureLevel.HasReachedMaxValue())
                    {
                        game.GameData.TemperatureLevel.IncreaseValue(placementBonus.Value);
                        game.HUD.GlobalParameters.TemperatureBar.SetLevel(game.GameData.TemperatureLevel.Value, true);
                        playerBoardData.IncreaseTerraformingRating(placementBonus.Value);
                    }
                    break;
                case EBonusType.WaterTile:
                    // Nothing to do here, GiveAdjacentWaterTileBonus take care of that
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Undoes only Steel, Titanium and Plant stock bonuses by adding the negated value; Card,
    /// HeatProduction, Temperature and other types fall through without change.
    /// </summary>
    public void RemoveTilePlacementBonus(int aPlayerLocalID, TM_GridSlotTileData aTileData, Sequence aAnimationSequence) {
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        TM_PlayerBoardData playerBoardData = game.GameData.GetPlayerBoardData(aPlayerLocalID);
        Dictionary<EBonusType, int> placementBonuses = aTileData.GetPlacementBonusesCounts();

        foreach (KeyValuePair<EBonusType, int> placementBonus in placementBonuses) {
            switch (placementBonus.Key) {
                case EBonusType.Card:
                    // Ideally here we should remove cards from player but this cannot happen
                    // Because once a card is added to the player, this place tile action event is over
                    // And the replays go through this game action event only. 
                    // Therefore, we cannot go back in history to remove any cards which player might have used
                    break;
                case EBonusType.Steel:
                case EBonusType.Titanium:
                case EBonusType.Plant:
                    EResourceType resourceType = BonusTypeHelper.GetCorrespondingResourceType(placementBonus.Key);
                    TM_PlayerProductionResourceData resourceData = playerBoardData.ResourceBank[resourceType];
                    if (resourceData != null) {
                        var newResourceValue = -placementBonus.Value;
                        resourceData.IncrementQuantityValue(newResourceValue);
                        if (aAnimationSequence != null) {
                            aAnimationSequence.Append(game.HUD.PlayerTray.GetResourceAnimationSequence(resourceType, false, resourceData.Quantity, newResourceValue));
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// -1 means no tile and yields false with a null tuple; any other ID yields true with whatever
    /// tile and slot data the board and board data return for it.
    /// </summary>
    public bool TryGetTileInfo(int aTileID, out Tuple<HexagonalBoardTile, TM_GridSlotTileData> aTileInfo) {
        if (aTileID == -1) {
            aTileInfo = null;
            return false;
        }

        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        HexagonalBoardTile tile = game.Board.GetTileByID(aTileID);
        TM_GridSlotTileData slotTile = game.GameData.BoardData.GetGridElementByID(aTileID);
        aTileInfo = Tuple.Create(tile, slotTile);
        return true;
    }

    /// <summary>
    /// Scores each slot as the value of its placement bonuses plus the number of water-type slots
    /// within range 1 times this player's MegaCredit value. For example, bonuses worth 2 and two
    /// adjacent water slots at a MegaCredit value of 1.5 give 2 + 2 × 1.5 = 5.
    /// </summary>
    Dictionary<TM_GridSlotTileData, float> EvaluateTileBonusesForPlayer(int aPlayerID, List<TM_GridSlotTileData> aTileSlots) {
        Dictionary<TM_GridSlotTileData, float> tileValuesDict = new Dictionary<TM_GridSlotTileData, float>();
        TM_GameBoardData gameBoardData = GetEvaluableGameData().BoardData;

        float valueResult = 0;
        for (int i = 0; i < aTileSlots.Count; ++i) {
            TM_GridSlotTileData currentTileSlot = aTileSlots[i];

            valueResult = 0;
            valueResult += m_PlayerDynamicValues.GetBonusValuesByType(currentTileSlot.PlacementBonuses);

            IEnumerable<TM_GridSlotTileData> tilesInRange = gameBoardData.GetTileSlotsInRange(currentTileSlot.TileID, GridTileTypeHelper.WaterTileTypes, 1, true);
            valueResult += tilesInRange.Count() * m_PlayerDynamicValues.GetResourceValueByType(EResourceType.MegaCredit, false);

            tileValuesDict.Add(currentTileSlot, valueResult);
        }

        return tileValuesDict;
    }

    /// <summary>
    /// Returns null for an empty map; on a tie, the first entry in dictionary enumeration order
    /// with the maximum value wins.
    /// </summary>
    TM_GridSlotTileData GetHighestValueTile(Dictionary<TM_GridSlotTileData, float> aPositionValues) {
        if (aPositionValues.Any() == false) {
            return null;
        }

        float highestValue = aPositionValues.Max(dictionaryEntry => dictionaryEntry.Value);
        TM_GridSlotTileData tileSlotWithHighestValue = aPositionValues.First(dictionaryEntry => dictionaryEntry.Value == highestValue).Key;

        return tileSlotWithHighestValue;
    }

    /// <summary>
    /// AI evaluation: filters candidate slots, scores them, lets subclasses adjust the scores,
    /// picks the best, and adds the per-tile-type placement value. It also writes the chosen slot
    /// into the action event and marks that slot in the evaluated board data as taken by this
    /// player, so later evaluations on that data see it occupied.
    /// </summary>
    public override float EvaluateAIValueSpecific() {
        TM_GameBoardData gameBoardData = GetEvaluableGameData().BoardData;

        List<TM_GridSlotTileData> availableTileSlots = _TilePlacementController.GetTilesByRule(_TilePlacementRule, gameBoardData, _FixedLocations);

        if (TM_TutorialManager.Instance.IsTutorialActive()) {
            List<TM_CustomTile> unavailableTiles = TM_TutorialManager.Instance.CurrentTMTutorial.CustomSetupData.UnavailableTiles;
            // In a tutorial, slots listed as unavailable by the tutorial setup are removed before
            // scoring.
            availableTileSlots.RemoveAll(tileSlot => unavailableTiles.Any(unavailableTile => unavailableTile.TileID == tileSlot.TileID));
        }

        // Returning 0 here also keeps GetHighestValueTile from returning null, which the
        // dictionary lookup below would not accept.
        if (availableTileSlots.Any() == false) {
            return 0;
        }

        Dictionary<TM_GridSlotTileData, float> availableTilePositions = EvaluateTileBonusesForPlayer(PlayerID, availableTileSlots);

        UpdateTilePositionValues(availableTilePositions);

        TM_GridSlotTileData tileSlotWithHighestValue = GetHighestValueTile(availableTilePositions);

        float totalValue = availableTilePositions[tileSlotWithHighestValue];
        totalValue += m_PlayerDynamicValues.GetTilePlacementBonusByTileType(_GridTileType);


        GameActionEvent actionEvent = GetActionEvent();
        UpdateActionEvent(actionEvent, tileSlotWithHighestValue);

        tileSlotWithHighestValue.PlaceTile(new TM_GridTileData(_GridTileType, PlayerID));

        return totalValue;
    }

    protected override float EvaluateAICostSpecific() {
        return 0;
    }

    /// <summary>
    /// The tutorial-forced IDs replace rule-based highlighting only when the tutorial is active and
    /// the list is non-empty.
    /// </summary>
    public void HighlightAllAvailableTilesForPlacement() {
        if (TM_TutorialManager.Instance.IsTutorialActive() && TutorialForcedIds.Count > 0) {
            _TilePlacementController.HighlightTiles(TutorialForcedIds);
        }
        else {
            _TilePlacementController.HighlightTiles(_TilePlacementRule, _FixedLocations);
        }
    }

    /// <summary>
    /// Subclass hook that runs after base scoring and before the best slot is picked; the default
    /// leaves the scores unchanged.
    /// </summary>
    protected virtual void UpdateTilePositionValues(Dictionary<TM_GridSlotTileData, float> aAvailableTilePositions) { }

    /// <summary>
    /// Ignores touches over or started over UI, drags, and touches that hit nothing. Only the first
    /// touched object counts, and its parent must be a highlighted tile; ignored touches keep the
    /// listener attached so the player can try again.
    /// </summary>
    void HandleOnTouchUpEvent(InputData aInputData) {
        if (aInputData.IsOverUI || aInputData.HasStartedOverUI || !aInputData.TouchedGameObjects.Any() || aInputData.HasBeenDragged) {
            return;
        }

        var tile = aInputData.TouchedGameObjects[0].GetComponentInParent<HexagonalBoardTile>();

        if (tile == null || !tile.IsHighlighted()) {
            return;
        }
        GameActionEvent actionEvent = GetActionEvent();

        TM_GridSlotTileData tileData = MonoSingleton<GameManager>.Instance.Game.GameData.BoardData.GetGridElementByID(tile.BoardTileID);
        UpdateActionEvent(actionEvent, tileData);

        // Unhighlights and unsubscribes before consuming the callback, so a later touch cannot
        // place a second tile.
        MonoSingleton<GameManager>.Instance.Game.Board.UnhighlightAllTiles();
        MonoSingleton<InputManager>.Instance.OnTouchUpTrigger -= HandleOnTouchUpEvent;

        ConsumeEndOfPlayCallback();
    }

    /// <summary>
    /// Virtual so subclasses can add fields; the base writes the slot's ID and location name and
    /// this action's tile type.
    /// </summary>
    protected virtual void UpdateActionEvent(GameActionEvent aActionEvent, TM_GridSlotTileData aTileSlot) {
        aActionEvent.TilePlacement.TileID = aTileSlot.TileID;
        aActionEvent.TilePlacement.TileLocationName = (int)aTileSlot.LocationName;
        aActionEvent.TilePlacement.TileType = (int)_GridTileType;
    }
}
