/*
 * Rewrites the costs of draw-and-select-cards actions in a save. Each game action event the helper
 * visits is checked. Only paid ones with two or more resource entries get their costs replaced by
 * a single entry built from CardPurchaseCost; for example, three entries become one, while zero or
 * one entries stay as they are.
 */
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

public class MigrateSaveTo_8 : MigrateSaveTo_Abstract
{
	public override void TryMigrateSave(ref LocalGameSave aSaveGame)
	{
		// This migration records save version 8.
		aSaveGame.SaveVersion = 8;
		IEventHelper.ForEachGameActionEventRecursive(aSaveGame.GameState.Base.Events, MigrateDrawAndSelectCardsEvent);
	}

	private static void MigrateDrawAndSelectCardsEvent(GameActionEvent aGameActionEvent)
	{
		if (aGameActionEvent.ActionType != (int)EActionType.DrawAndSelectCards
			|| aGameActionEvent.IsCardFree
			|| 1 >= aGameActionEvent.ResourcesToSpend.Count)
		{
			return;
		}
		
		
		ResourceInformation resourceCost = new ResourceInformation(0, false, GameManager.Instance.DataSet.InitializationDataSet.CardPurchaseCost);
		aGameActionEvent.ResourcesToSpend = new List<ResourceInformation>(){resourceCost};
	}
}
