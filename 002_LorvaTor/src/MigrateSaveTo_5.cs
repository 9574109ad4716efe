using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

public class MigrateSaveTo_5 : MigrateSaveTo_Abstract
{
	public override void TryMigrateSave(ref LocalGameSave aSaveGame)
	{
		aSaveGame.SaveVersion = 5;

		var events = aSaveGame.GameState.Base.Events;
		for (int i = 0; i < events.Count; i++)
		{
			IEvent iEvent = events[i];
			GameActionEvent gameActionEvent = iEvent as GameActionEvent;
			// Every EndTurn action gets the end-turn action ID, int.MaxValue, as its ID string, e.g. "2147483647".
			if (gameActionEvent != null && gameActionEvent.ActionType == (int)EActionType.EndTurn)
			{
				gameActionEvent.GameActionID = int.MaxValue.ToString();
			}
		}
	}
}
