/*
 * Converts plants into a greenery tile. The base conversion is built with the plant conversion
 * quantity from the data set, and each constructor adds a greenery placement child action, either
 * free or preset to a tile ID. Handling deducts the player's plant conversion cost, animates it,
 * then raises OnPlantConversionDone and resumes the caller. During a reload the cost is still
 * deducted, but the animation and the event are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using LorvaTor;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin;
using DG.Tweening;

public class PlantConversionPlayerAction : ConvertResourcePlayerAction {

    public static System.Action<int> OnPlantConversionDone;

    public PlantConversionPlayerAction(int aPlayerID) : base(aPlayerID, 0, EResourceType.Plant, false, false, MonoSingleton<GameManager>.Instance.DataSet.ConversionDataSet.GetConversionQuantityByResourceType(EResourceType.Plant), new List<TM_CardAction>()) {
        AddChildAction(new PlaceGreeneryTilePlayerAction(PlayerID));
    }

    public PlantConversionPlayerAction(int aPlayerID, int aTileID) : base(aPlayerID, 0, EResourceType.Plant, false, false, MonoSingleton<GameManager>.Instance.DataSet.ConversionDataSet.GetConversionQuantityByResourceType(EResourceType.Plant), new List<TM_CardAction>()) {
        AddChildAction(new PlaceGreeneryTilePlayerAction(PlayerID, aTileID));
    }

    public static void TriggerOnPlantConversionDone(int aPlayerLocalID) {
        if (OnPlantConversionDone != null) {
            OnPlantConversionDone(aPlayerLocalID);
        }
    }

    /// <summary>
    /// Affordability check on the evaluable data: the conversion quantity minus the player's
    /// passive plant discount. For example, 8 with a discount of 1 requires at least 7 plants.
    /// </summary>
    protected override bool EvaluateCanPlayActionSpecific() {
        TM_GameData gameData = GetEvaluableGameData();
        TM_PlayerBoardData playerBoardData = gameData.GetPlayerBoardData(PlayerID);
        int charCost = m_ConvertQuantity - playerBoardData.PassiveValues.GetConversionDiscount(EResourceType.Plant);
        return playerBoardData.ResourceBank[EResourceType.Plant].Quantity >= charCost;
    }

    public override float EvaluateAIValueSpecific() {
        return m_PlayerDynamicValues.PlantConvertionBaseValue;
    }

	public override string GetPlayerLogString(GameActionEvent aActionEvent) {
		return ConversionUtility.GetPlantConversionLogLocalizedText();
	}

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, System.Action aCallback) {
        TM_PlayerBoardData playerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);
        EResourceType resourceType = EResourceType.Plant;
        int resourceCost = MonoSingleton<GameManager>.Instance.Game.GetPlayerConversionCost(aGameActionEvent.PlayerLocalID, resourceType);
        TM_PlayerProductionResourceData PlayerResourceData = playerBoardData.ResourceBank[resourceType];
        // The cost is deducted before the reload check, so reloaded games keep the same plant
        // totals as live play.
        PlayerResourceData.IncrementQuantityValue(-resourceCost);

        if (MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReloadingGame) {
            if (aCallback != null) {
                aCallback();
            }
            return;
        }

        var sequence = DOTween.Sequence();

        sequence.Append(MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.GetResourceAnimationSequence(resourceType, false, PlayerResourceData.Quantity, -resourceCost));
        // The done event and the caller's callback both wait until the plant-loss animation has
        // been appended and reached.
        sequence.AppendCallback(() => {
            TriggerOnPlantConversionDone(aGameActionEvent.PlayerLocalID);
            if (aCallback != null) {
                aCallback();
            }
        });
    }
}
