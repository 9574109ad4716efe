/*
 * Groups the final plant conversions into one action: for each given tile, a
 * PlantConversionPlayerAction is built and added as a child. The
 * IncreaseGlobalParameterPlayerAction child is removed from each conversion's greenery placement,
 * so greenery placed this way raises no global parameter. The action can be played only during the
 * FinalPlantConversion phase, and its own handling just calls back, leaving the work to the
 * children.
 */
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;

public class LastPlantConversionPlayerAction : PlayerAction
{
    public LastPlantConversionPlayerAction(int aPlayerID, List<int> aTileIDList) : base(aPlayerID)
    {
        for (int i = 0; i < aTileIDList.Count; i++)
        {
            int aTileID = aTileIDList[i];
            PlantConversionPlayerAction plantConversion = new PlantConversionPlayerAction(aPlayerID, aTileID);

            PlaceGreeneryTilePlayerAction placeGreenery = plantConversion.GetChildAction<PlaceGreeneryTilePlayerAction>();
            // Removing this child also drops the terraforming and bonus children that the global
            // parameter action carries.
            placeGreenery.RemoveChildAction<IncreaseGlobalParameterPlayerAction>();

            AddChildAction(plantConversion);
        }
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        return GameManager.Instance.Game.GameFlow.CurrentPhase == EStateMachine.FinalPlantConversion;
    }

    public override float EvaluateAIValueSpecific()
    {
        return 0;
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        var plantCost = GameManager.Instance.Game.GetPlayerConversionCost( PlayerID , EResourceType.Plant );
        GameActionEvent actionEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.Conversion);
        return actionEvent;
    }

    /// <summary>
    /// Nothing is applied here; the effects come from the child conversions.
    /// </summary>
    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, System.Action aCallback)
    {
        if (aCallback != null)
        {
            aCallback();
        }
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }
}
