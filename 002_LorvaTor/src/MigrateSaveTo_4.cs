/*
 * Upgrades a save to version 4. It sets the state machine from the game variant and the player
 * mix, drops PlayerChange events from solo games, and repairs tile IDs in game action events
 * against a freshly built board. For each top-level action, the repair handles sub-actions, then
 * triggered passive effects (both recursively), then the action itself. It stops at the first tile
 * it cannot account for, and in that case the caller's save reference is set to null.
 */
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

public class MigrateSaveTo_4 : MigrateSaveTo_Abstract
{
	public override void TryMigrateSave(ref LocalGameSave aSaveGame)
	{
		aSaveGame.SaveVersion = 4;
		aSaveGame.StateMachineID = GetStateMachineIDFromSave(aSaveGame);

		List<IEvent> events = aSaveGame.GameState.Base.Events;
		if (aSaveGame.StateMachineID == EStateMachine.Solo)
		{
			// Removes the events from the save's own list, so the save is changed in place.
			events.RemoveAll((e) => e is PlayerChange);
		}

		List<GameActionEvent> gameActionEvents = GetGameActionEvents(events);
		TM_GameBoardData gameBoardData = new TM_GameBoardData(GameManager.Instance.DataSet.BoardDataSet);
		var finished = RepairTilePlacementTileID(gameActionEvents, gameBoardData);
		if (finished == false)
		{
			aSaveGame = null;
		}
	}

	/// <summary>
	/// The solo variant is checked first. Otherwise two or more humans, for example two humans and
	/// one AI, give pass-and-play; one human or none gives offline standard.
	/// </summary>
	private static EStateMachine GetStateMachineIDFromSave(LocalGameSave aSaveGame)
	{
		if (aSaveGame.GameVariant == EGameVariant.SoloMode)
		{
			return EStateMachine.Solo;
		}
		if (GetNumberOfHumanPlayers(aSaveGame.Players) > 1)
		{
			return EStateMachine.PassAndPlayStandard;
		}
		return EStateMachine.OfflineStandard;
	}

	private static int GetNumberOfHumanPlayers(List<LocalGameSavePlayerInfo> aPlayers)
	{
		int numberOfHumanPlayers = 0;
		foreach (LocalGameSavePlayerInfo playerInfo in aPlayers)
		{
			if (playerInfo.AgentType == EAgentType.Human)
			{
				numberOfHumanPlayers++;
			}
		}
		return numberOfHumanPlayers;
	}

	private static List<GameActionEvent> GetGameActionEvents(List<IEvent> aEvents)
	{
		List<GameActionEvent> gameActionEvents = new List<GameActionEvent>();
		foreach (IEvent iEvent in aEvents)
		{
			GameActionEvent gameActionEvent = iEvent as GameActionEvent;
			if (gameActionEvent != null)
			{
				gameActionEvents.Add(gameActionEvent);
			}
		}
		return gameActionEvents;
	}

	private static bool RepairTilePlacementTileID(List<GameActionEvent> aEvents, TM_GameBoardData aGameBoardData)
	{
		foreach (GameActionEvent gameActionEvent in aEvents)
		{
			//Sub ActionEvents
			bool finished = RepairTilePlacementTileID(gameActionEvent.SubActionEvents, aGameBoardData);
			if (finished == false)
			{
				return false;
			}

			//Passive Effects
			finished = RepairTilePlacementTileID(gameActionEvent.PassiveEffectsTriggered, aGameBoardData);
			if (finished == false)
			{
				return false;
			}

			//ActionEvent
			finished = RepairTilePlacementTileID(gameActionEvent, aGameBoardData);
			if (finished == false)
			{
				return false;
			}
		}
		return true;
	}

	private static bool RepairTilePlacementTileID(GameActionEvent aEvent, TM_GameBoardData aGameBoardData)
	{
		TilePlacementInfo tilePlacement = aEvent.TilePlacement;
		if (tilePlacement == null)
		{
			return true;
		}

		// An ID that already resolves on the new board needs no change.
		TM_GridSlotTileData gridElement = aGameBoardData.GetGridElementByID(tilePlacement.TileID);
		if (gridElement != null)
		{
			return true;
		}

		// Placements at these two named locations take the tile ID the board gives each location.
		switch ((EGridTileLocationName)tilePlacement.TileLocationName)
		{
			case EGridTileLocationName.GanymedeColony:
				tilePlacement.TileID = aGameBoardData.GanymedeColony.TileID;
				return true;
			case EGridTileLocationName.PhobosSpaceHaven:
				tilePlacement.TileID = aGameBoardData.PhobosSpaceHaven.TileID;
				return true;
		}


		EActionType actionType = (EActionType)aEvent.ActionType;
		// IncreaseResource actions with an unresolved tile are left unchanged; any other
		// unresolved tile fails the migration.
		if (actionType == EActionType.IncreaseResource)
		{
			return true;
		}

		return false;
	}
}
