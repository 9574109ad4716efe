/*
 * Represents a game player that routes decisions to its agents and writes their answers into the
 * current event held by the event provider. Each Select method picks the playing agent for the
 * requesting local id and passes a callback. Each callback casts the provider's CurrentEvent to
 * the event type it expects and fills in the result. Begin must run before any of these, because
 * m_EventProvider and m_Game stay null until then and End clears them again. Every instance
 * subscribes to the static EndTurn event when constructed, and only Dispose unsubscribes it.
 */
using RentaBex.PlayReal.Game.Domain.GameState;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LorvaTor.LoggerModule;

public class TM_Player : Player, IDisposable, IServiceUser
{
	/// <summary>
	/// LocalID also returns this value when the connection's game info is missing or is not a
	/// TM_GameInfo.
	/// </summary>
	public const int NEUTRAL_PLAYER_ID = -1;

	public int LocalID
	{
		get
		{
			var gameInfo = NordadexManager.Instance.ServerConnection.GameInfo as TM_GameInfo;
			if(gameInfo == null)
				return NEUTRAL_PLAYER_ID;
			else
				return gameInfo.GetLocalIDWithPlayer(this);
		}
	}

	public EPlayerColor PlayerColor { get; private set; }

	/// <summary>
	/// AI agent of the player ( the one attached to the human agent when the player is human )
	/// </summary>
	public TM_AIAgent AIAgent { get { return (Agent is TM_HumanAgent) ? (Agent as TM_HumanAgent).AIAgent : (TM_AIAgent)Agent; } }

	/// <summary>
	/// This field and m_Game are set by Begin and cleared by End.
	/// </summary>
	private TM_EventProvider m_EventProvider;
	private TM_Game m_Game;

	/// <summary>
	/// current playing agent ( 1 player isattached to two agents if he is multiple on the same device )
	/// </summary>
	public BaseAgent PlayingAgent;
	public int NbActionsLeft;

	/// <summary>
	/// Both events are static and shared by all players; EndTurn handlers check aArgs.Player to
	/// find the target.
	/// </summary>
	public static event EventHandler<PlayerStartActionPhaseArgs> PlayerStartActionPhase;
	public static event EventHandler<EndTurnArgs> EndTurn;

	/// <summary>
	/// Every player instance that has not been disposed receives this event.
	/// </summary>
	public static void RaiseEndTurn(object aSender, EndTurnArgs aArgs)
	{
		if(EndTurn != null)
			EndTurn(aSender, aArgs);
	}

	private bool m_IsDisposed = false;

	public TM_Player(com.zenmerix.Player aPlayer, LorvaTor.EltaVio.EPlayerPresence aPlayerPresence, EPlayerColor aColor, string aName = "") : base(aPlayer, aPlayerPresence, aName)
	{
		PlayerColor = aColor;

		// The static event keeps a reference to this player until Dispose detaches the handler.
		AttachListeners();
	}

	private void AttachListeners()
	{
		EndTurn += OnEndTurn;
	}

	private void DetachListeners()
	{
		EndTurn -= OnEndTurn;
	}

	public void ChangeColor(EPlayerColor aColor)
	{
		PlayerColor = aColor;
	}

	public bool IsOpponent()
	{
		// A player counts as an opponent when it is not me, and also when it is me but driven by
		// an AiAgent.
		return !IsMe() || Agent is AiAgent;
	}

	public void HandleSelectActionSelection(EActionType aType, object aSelection)
	{
		Debug.Log("HandleSelectActionSelection(" + aType + "+, " + aSelection + ")");
		// Selections are ignored unless an action event is current; the agent must be a
		// TM_HumanAgent or the cast throws.
		if(m_EventProvider.CurrentEvent is GameActionEvent)
		{
			// Each action type reads its own layout from the object array; Conversion instead
			// casts the selection itself to EResourceType.
			var parameters = aSelection as object[];
			switch(aType)
			{
				case EActionType.StandardProject:
					((TM_HumanAgent)Agent).HandleSelectStandardProjectSelection((EStandardProject)parameters[0], (int)parameters[1]);
					break;
				case EActionType.Milestone:
					((TM_HumanAgent)Agent).HandleSelectAchievementSelection(EAchievementCategory.Milestone, (int)parameters[0], (int)parameters[1]);
					break;
				case EActionType.Award:
					((TM_HumanAgent)Agent).HandleSelectAchievementSelection(EAchievementCategory.Award, (int)parameters[0], (int)parameters[1]);
					break;
				case EActionType.Conversion:
					((TM_HumanAgent)Agent).HandleSelectConversionSelection((EResourceType)aSelection);
					break;
				case EActionType.PlayCard:
					((TM_HumanAgent)Agent).HandlePlayCard((int)parameters[0], (int)parameters[1], (int)parameters[2], (int)parameters[3]);
					break;
				case EActionType.BlueCard:
					((TM_HumanAgent)Agent).HandlePlayBlueCardAction((BlueCardPlayerAction)parameters[0], (int)parameters[1], (int)parameters[2], (int)parameters[3]);
					break;
				default:
					Debug.Log("Unsupported Action Type");
					break;
			}
		}
	}

	private BaseAgent GetPlayingAgent(int aPlayerID)
	{
		// Returns the main Agent when aPlayerID is this player's LocalID, and otherwise a human
		// player's attached AI agent; for example, local id 2 asked on behalf of player 3 with a
		// human agent yields AIAgent.
		return (LocalID == aPlayerID) ? Agent : (Agent is TM_HumanAgent) ? (Agent as TM_HumanAgent).AIAgent : Agent;
	}

	public void RequestLastPlantConversion(TM_Player aPlayingPlayer)
	{
		PlayingAgent = GetPlayingAgent(aPlayingPlayer.LocalID);
		var agent = PlayingAgent as ITerraformingMarsAgent;
		agent.SelectPlantConversion(OnLastPlantConvertionSelected);
	}

	public void OnLastPlantConvertionSelected(List<int> aTilePositions)
	{
		var currentEvent = m_EventProvider.CurrentEvent as FinalPlantConversionEvent;
		currentEvent.GreeneryTilePositions = new List<int>(aTilePositions);
	}

	/// <summary>
	/// Convert a mars tile into a greenery ( built by a player action )
	/// - use the creation of a conversion action ( plant to greenery )
	/// </summary>
	public void ConvertPlantOnTile(int aBoardTileID, Action aCallback)
	{
		// This is a conversion action, but we need to go the extra mile
		var convertionAction = new PlantConversionPlayerAction(LocalID, aBoardTileID);

		// remove the unwanted stuff from the event
		var placeGreenAction = convertionAction.GetChildAction<PlaceGreeneryTilePlayerAction>();
		// Because of this removal, the resulting conversion places the greenery without raising
		// the global parameter.
		placeGreenAction.RemoveChildAction<IncreaseGlobalParameterPlayerAction>();

		// Add the converion action to the list of available actions
		m_Game.GameData.GetPlayerBoardData(LocalID).PlayerActionBank.AddAction(convertionAction, PlayerActionBank.EPlayerActionCategory.AvailableActions);
		var gameActionEvent = convertionAction.GetActionEvent();
		gameActionEvent.TilePlacement = new TilePlacementInfo
		{
			TileID = aBoardTileID,
			TileLocationName = 0,
			TileType = TilePlacementInfo.Type.Greenery
		};

		// Play the event
		m_Game.GetGameActionEventPlayer().PlayAll(gameActionEvent, () =>
		{
			// The caller's callback runs before the temporary action is removed from the bank.
			if(aCallback != null)
				aCallback();

			// AND IF IT'S DONE FORGET EVERYTHING :)
			m_Game.GameData.GetPlayerBoardData(LocalID).PlayerActionBank.RemoveAction(convertionAction);
		});
	}

	/// <summary>
	/// Conversion en serie du plant en greenery
	/// </summary>
	public GameActionEvent CreateLastPlantConversionAction(List<int> aTileIDList)
	{
		// Unlike ConvertPlantOnTile, the event is returned unplayed and the action is not removed
		// from the bank here.
		var finalConvertionAction = new LastPlantConversionPlayerAction(LocalID, aTileIDList);

		// Add the final converion action to the list of available actions
		m_Game.GameData.GetPlayerBoardData(LocalID).PlayerActionBank.AddAction(finalConvertionAction, PlayerActionBank.EPlayerActionCategory.AvailableActions);

		var gameActionEvent = finalConvertionAction.GetActionEvent();
		// No TileID is set, since the action covers the whole list of tiles.
		gameActionEvent.TilePlacement = new TilePlacementInfo
		{
			TileLocationName = 0,
			TileType = TilePlacementInfo.Type.Greenery
		};

		return gameActionEvent;
	}

	public void SelectCardsToPurchase(List<int> aAvailableResearchCards, TM_Player aPlayingPlayer)
	{
		PlayingAgent = GetPlayingAgent(aPlayingPlayer.LocalID);
		var agent = PlayingAgent as ITerraformingMarsAgent;
		agent.SelectCardsToKeep(aAvailableResearchCards, OnCardsSelected);
	}

	public void OnCardsSelected(List<int> aSelectedCards)
	{
		// Only starting-card and research-card events take the selection; any other current event
		// ignores it.
		if(m_EventProvider.CurrentEvent is StartingCardEvent)
		{
			var currentEvent = m_EventProvider.CurrentEvent as StartingCardEvent;
			currentEvent.SelectedCards = new List<int>(aSelectedCards);
		}
		else if(m_EventProvider.CurrentEvent is SelectResearchCardsEvent)
		{
			var currentEvent = m_EventProvider.CurrentEvent as SelectResearchCardsEvent;
			currentEvent.SelectedCards = new List<int>(aSelectedCards);
		}
	}

	public void OnEndTurn(object aSender, EndTurnArgs aArgs)
	{
		// The static event reaches every player, so only the player named in the args reacts.
		if(this != aArgs.Player)
			return;

		if(m_EventProvider.CurrentEvent is GameActionEvent)
		{
			// During an action event, ending the turn means playing the bank's end-turn action.
			TM_PlayerBoardData playerBoardData = m_Game.GameData.GetPlayerBoardData(LocalID);
			// Create a EndTurn action
			EndTurnPlayerAction endTurnAction = playerBoardData.PlayerActionBank.GetEndTurnPlayerAction();

			// Execute End Turn action
			OnActionSelected(endTurnAction);

		}
		else if(m_EventProvider.CurrentEvent is FinalPlantConversionEvent)
		{
			// During final plant conversion, a Yes/No confirmation appears first, and only Yes
			// asks the agent to handle the last conversion.
			GenericPopupInfo popupInfo = new GenericPopupInfo();
			popupInfo.YesButtonCallback = () =>
			{
				((Agent as ITerraformingMarsAgent)).HandleLastPlantConversion();
			};
			GenericPopup.Show(EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText("Menus/Confirm"), LocalizationInterface.GetLocalizedText("GameMessage/EndPlantConversionConfirm"), popupInfo);
		}
	}

	public void SelectAction(TM_Player aPlayingPlayer)
	{
		PlayingAgent = GetPlayingAgent(aPlayingPlayer.LocalID);
		var agent = PlayingAgent as ITerraformingMarsAgent;
		// An AI agent's choice becomes the current event right away; other agents go through
		// OnActionSelected, which first plays the event.
		if(agent is AiAgent)
		{
			agent.SelectAction(OnGameActionEventInput);
		}
		else
		{
			agent.SelectAction(OnActionSelected);
		}

		// Raised after the agent has been asked to choose.
		if(PlayerStartActionPhase != null)
		{
			var onPlayerStartActionPhaseArgs = new PlayerStartActionPhaseArgs()
			{
				CurrentPlayer = this
			};

			PlayerStartActionPhase(this, onPlayerStartActionPhaseArgs);
		}
	}

	public void OnActionSelected(PlayerAction aSelectedAction)
	{
		var gameEvent = aSelectedAction.GetActionEvent();

		// The action's event becomes CurrentEvent only after PlayAll finishes.
		m_Game.GetGameActionEventPlayer().PlayAll(gameEvent, () =>
		{
			OnGameActionEventInput(aSelectedAction);
		});
	}

	private void OnGameActionEventInput(PlayerAction aSelectedAction)
	{
		GameActionEvent gameActionEvent = aSelectedAction.GetActionEvent();
		m_EventProvider.CurrentEvent = gameActionEvent;
	}

	public void SelectCorporation(List<ECorporationType> aAvailableCorporations, TM_Player aPlayingPlayer)
	{
		PlayingAgent = GetPlayingAgent(aPlayingPlayer.LocalID);
		var agent = PlayingAgent as ITerraformingMarsAgent;
		agent.SelectCorporation(aAvailableCorporations, OnCorporationSelected);
	}

	private void OnCorporationSelected(ECorporationType aSelectedCorporation)
	{
		var currentEvent = (m_EventProvider.CurrentEvent as StartingCorporationEvent);
		// The corporation is stored on the event as its integer value.
		currentEvent.Corporation = (int)aSelectedCorporation;
	}

	public void SelectDraftCard(int aCardCountToSelect)
	{
		var currentEvent = m_EventProvider.CurrentEvent as DraftCardEvent;
		var prefix = "Can't select draft card if the current provided event isn't a {0}";
		var errorMessage = string.Format(prefix, typeof(DraftCardEvent).Name);
		
		// CurrentEvent must be a DraftCardEvent; the agent is chosen by that event's
		// ProxyPlayerLocalID, not by a passed player.
		PlayingAgent = GetPlayingAgent(currentEvent.ProxyPlayerLocalID);
		var agent = PlayingAgent as ITerraformingMarsAgent;
		agent.SelectDraftCard(currentEvent, aCardCountToSelect);
	}

	public void Begin(IServiceProvider aServiceProvider)
	{
		// Must run before any Select method or callback, since they all use these references.
		m_EventProvider = aServiceProvider.GetEventProvider();
		m_Game = aServiceProvider.GetCurrentGame();
	}

	public void End()
	{
		m_EventProvider = null;
		m_Game = null;
	}

	#region Dispose Pattern
	/// <summary>
	/// Technical Implementation of IDisposable
	/// </summary>
	protected virtual void Dispose(bool aIsDisposing)
	{
		// The flag makes repeated Dispose calls do nothing after the first.
		if(!m_IsDisposed)
		{
			if(aIsDisposing)
			{
				// Dispose of the managed objects
				DetachListeners();
			}

			// Release the unmanaged objects
			PlayingAgent = null;
			m_IsDisposed = true;
		}
	}

	/// <summary>
	/// Called when this instance is removed/dispose
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
	}
	#endregion

}
