/*
 * Ends the acting player's turn, recording in the event whether it counts as a pass or a normal
 * end of turn. ActionID is fixed at END_TURN_ACTION_ID. The handler only invokes the callback.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class EndTurnPlayerAction : PlayerAction
{
	public const int END_TURN_ACTION_ID = int.MaxValue;

	public EndTurnPlayerAction(int aPlayerID) : base(aPlayerID) { }
	public override int ActionID
	{
		get
		{
			return END_TURN_ACTION_ID;
		}

		// Assignments are ignored, so ActionID always stays at int.MaxValue.
		set { /* no setting allowed */}
	}

	public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
	{
		return false;
	}

	public override GameActionEvent CreateActionEventSpecific()
	{
		TM_GameInfo lGameInfo = GameManager.Instance.Game.GameInfo;
		GameActionEvent lGameActionEvent = new GameActionEvent(PlayerID, lGameInfo.UserAllowedToPlayLocalID, 1);
		TM_Player lPlayer = lGameInfo.GetPlayerWithLocalId(PlayerID);

		// A solo game always passes; otherwise the turn is a pass only when no action was used
		// (actions left equal the maximum).
		if(lGameInfo.IsSoloModeGame())
		{
			lGameActionEvent.TurnEndType = (int)EEndTurnType.Pass;
		}
		else
		{
			lGameActionEvent.TurnEndType = (lPlayer.NbActionsLeft == GameManager.Instance.DataSet.MaxNbActionPerTurn) ?
			(int)EEndTurnType.Pass : (int)EEndTurnType.EndTurn;
		}

		return lGameActionEvent;
	}

	protected override bool EvaluateCanPlayActionSpecific()
	{
		return true;
	}

	protected override float EvaluateAICostSpecific()
	{
		return 0;
	}

	public override float EvaluateAIValueSpecific()
	{
		float lEndTurnValue = m_PlayerBoardData.PlayerDynamicValues.EndTurnBaseValue;

		int lNbMegaCredits = m_PlayerBoardData.ResourceBank[EResourceType.MegaCredit].Quantity;
		int lTerraformingRating = m_PlayerBoardData.TerraformingRating;

		// The value gets +1 when megacredits plus TR fall below the threshold. Example: 10 + 20 =
		// 30 against a threshold of 35 gives the base value + 1.
		if (lNbMegaCredits + lTerraformingRating < m_PlayerBoardData.PlayerDynamicValues.EndTurnEconomyThreshold)
		{
			++lEndTurnValue;
		}

		return lEndTurnValue;
	}

	public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
	{
		if(aCallback != null)
		{
			aCallback();
		}
	}
}
