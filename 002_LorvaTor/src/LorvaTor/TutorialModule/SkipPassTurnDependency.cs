/*
 * Satisfied when the game state handler processes an end-turn action event from the given player.
 * The static handled event is subscribed in Initialize and released in Cease.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor.TutorialModule;

namespace LorvaTor.TutorialModule
{
	public class SkipPassTurnDependency : TutorialDependency
	{
		public int PlayerLocalID;

		protected override void Initialize()
		{
			HandleEventState<GameActionEvent>.GameStateEventHandled += OnGameStateEventHandled;
		}

		private void OnGameStateEventHandled(GameActionEvent aHandledEvent)
		{
			// ActionType is an int, so the enum value is cast before comparing.
			if (aHandledEvent.ActionType == (int)EActionType.EndTurn && aHandledEvent.PlayerLocalID == PlayerLocalID)
			{
				IsSatisfied = true;
			}
		}

		public override void Cease()
		{
			HandleEventState<GameActionEvent>.GameStateEventHandled -= OnGameStateEventHandled;
		}
	}
}
