/*
 * Connects a local human player's choices to the game's agent interface. Each Select method stores
 * a callback, then opens a screen or confirmation popup, and the popup or screen handler later
 * invokes that callback with the player's choice. Confirmation handlers write the chosen steel,
 * titanium and heat amounts into the action's spend list, then pass the action through
 * InvokeSelectActionCallback, which fires once and clears. SelectedCardIDs and NumCardsToSelect
 * are shared state that AddSelectedCard and RemoveSelectedCard fill while the card selection
 * screen, given this agent, is open. The end-of-game plant phase subscribes to touch input,
 * converts one highlighted tile per tap and reports the converted tile IDs when
 * HandleLastPlantConversion runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor;
using LorvaTor.InputModule;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using UnityEngine;

/// <summary>
/// Human-side agent that also owns an AI agent built for the same player.
/// </summary>
public class TM_HumanAgent : LorvaTor.EltaVio.HumanAgent, ITerraformingMarsAgent
{
	/// <summary>
	/// Set by SelectCorporation. HandleCorporationSelected reports a choice only while this is
	/// non-null, and it does not clear it afterwards.
	/// </summary>
	private Action<ECorporationType> m_OnCorporationSelected;

	[Header("Card Selection")]
	public int NumCardsToSelect;

	/// <summary>
	/// Raised after every AddSelectedCard or RemoveSelectedCard call, even when the list did not
	/// change.
	/// </summary>
	public Action OnSelectedCardsChanged;

	/// <summary>
	/// Card IDs picked so far, handed to the keep-cards callback or copied into the draft event and
	/// then cleared. SelectDraftCard may replace the list instance, so a reference held elsewhere
	/// can go stale.
	/// </summary>
	public List<int> SelectedCardIDs;

	/// <summary>
	/// Pending keep-cards callback. HandleCardsSelected invokes it at most once and then nulls it.
	/// </summary>
	private Action<List<int>> m_OnCardsSelected;

	/// <summary>
	/// Pending action callback stored by SelectAction. A confirmation that arrives after it has
	/// fired, without a new SelectAction, reaches no one.
	/// </summary>
	private Action<PlayerAction> m_OnActionSelected;

	/// <summary>
	/// Tiles converted to greenery in the end-game plant phase, in tap order. They stay highlighted
	/// in the player's color until HandleLastPlantConversion reports them.
	/// </summary>
	private List<int> m_FinalConvertionSelectedTileIDs;

	/// <summary>
	/// Conversions the current plant stock still allows, using integer division of plants by
	/// conversion cost. For example, 17 plants at a cost of 8 gives 2. At 0, further taps are
	/// ignored.
	/// </summary>
	private int m_NbAvailableConversions;

	private Action<List<int>> m_OnPlantConversionSelected;

	/// <summary>
	/// Draft event being answered. OnDraftCardSelected appends the picks to its SelectedCards and
	/// then drops the reference.
	/// </summary>
	private DraftCardEvent m_DraftCardEvent;

	[Header("Corporation Selection")]
	public int SelectedCorporationID = -1;

	/// <summary>
	/// Equality goes through a type-based comparer. Cleared when an action or card-keep selection
	/// starts and after the kept cards are handed back.
	/// </summary>
	public HashSet<ResourceInformation> ResourcesToSpend = new HashSet<ResourceInformation>(new ResourceInformationTypeComparer());

	public TM_HumanAgent(LorvaTor.EltaVio.Player aOwner) : base(aOwner)
	{
		SelectedCardIDs = new List<int>();
		// The AI agent shares this agent's owner and is fixed to the hard level here.
		AIAgent = new TM_AIAgent(aOwner);
		AIAgent.SetAILevel(EAILevel.Hard);
	}

	public TM_AIAgent AIAgent { get; private set; }

	/// <summary>
	/// The owner cast to TM_Player; null if the owner is some other Player type.
	/// </summary>
	private TM_Player m_Player
	{
		get
		{
			return _Owner as TM_Player;
		}
	}

	/// <summary>
	/// Also zeroes NumCardsToSelect, so a new draft count must be set after calling this, as
	/// SelectDraftCard does.
	/// </summary>
	public void ClearSelectedCards()
	{
		SelectedCardIDs.Clear();
		NumCardsToSelect = 0;
	}

	/// <summary>
	/// A duplicate ID is ignored, but listeners are notified either way.
	/// </summary>
	public void AddSelectedCard(int aSelectedCardID)
	{
		if (!SelectedCardIDs.Contains(aSelectedCardID))
		{
			SelectedCardIDs.Add(aSelectedCardID);
		}
		if (OnSelectedCardsChanged != null)
		{
			OnSelectedCardsChanged();
		}
	}

	public void RemoveSelectedCard(int aDeselectedCardID)
	{
		if (SelectedCardIDs.Contains(aDeselectedCardID))
		{
			SelectedCardIDs.Remove(aDeselectedCardID);
		}
		if (OnSelectedCardsChanged != null)
		{
			OnSelectedCardsChanged();
		}
	}

	/// <summary>
	/// Looks up the standard project action in the local player's action bank and asks for
	/// confirmation. On Yes, the HUD is locked, aNumHeatResources is recorded as heat to spend, and
	/// the action goes to the pending SelectAction callback; selling patents also opens the
	/// patent-sale popup. On No, the standard project list is reopened.
	/// </summary>
	public void HandleSelectStandardProjectSelection(EStandardProject aStandardProject, int aNumHeatResources)
	{
		PlayerAction standardProjectPlayerAction = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(MonoSingleton<GameManager>.Instance.Game.GameInfo.GetLocalIDWithPlayer(m_Player)).PlayerActionBank.GetStandardProjectPlayerAction(aStandardProject);
		GenericPopupInfo popupInfo = new GenericPopupInfo
		{
			YesButtonCallback = delegate
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.EnableFunctionalities(aValue: false);
				// The heat is written into the action event's spend list before the callback runs,
				// so the chosen heat payment travels with the action.
				ResourceHelper.AddOrUpdate(standardProjectPlayerAction.GetActionEvent().ResourcesToSpend, EResourceType.Heat, aIsProd: false, aNumHeatResources);
				InvokeSelectActionCallback(standardProjectPlayerAction);
				if (aStandardProject == EStandardProject.SellPatents)
				{
					MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.SellPatentPopupScreen, string.Empty, -1);
				}
			},
			NoButtonCallback = delegate
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.TopActionButtons.OnClick(EActionType.StandardProject);
			}
		};
		// A project type with no case keeps an empty key and no icon. Only tile-placing projects
		// set a sprite.
		string text = string.Empty;
		switch (aStandardProject)
		{
		case EStandardProject.SellPatents:
			text = "GameMessage/StandardProjectPatent";
			break;
		case EStandardProject.PowerPlant:
			text = "GameMessage/StandardProjectPowerPlant";
			break;
		case EStandardProject.Asteroid:
			text = "GameMessage/StandardProjectAsteroid";
			break;
		case EStandardProject.Aquifer:
			text = "GameMessage/StandardProjectAquifer";
			popupInfo.Sprite = MonoSingleton<GameManager>.Instance.DataSet.ScreenResourceDataSet.GetTileIconByTileType(EGridTileType.Ocean);
			break;
		case EStandardProject.Greenery:
			text = "GameMessage/StandardProjectGreenery";
			popupInfo.Sprite = MonoSingleton<GameManager>.Instance.DataSet.ScreenResourceDataSet.GetTileIconByTileType(EGridTileType.Greenery);
			break;
		case EStandardProject.City:
			text = "GameMessage/StandardProjectCity";
			popupInfo.Sprite = MonoSingleton<GameManager>.Instance.DataSet.ScreenResourceDataSet.GetTileIconByTileType(EGridTileType.City);
			break;
		}
		TM_GenericPopup.ShowOptionnal(EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText("Menus/Confirm"), LocalizationInterface.GetLocalizedText(text), popupInfo);
	}

	/// <summary>
	/// aAchievementType is an int, cast to the award or milestone enum that aAchievement picks. Any
	/// other category does nothing.
	/// </summary>
	public void HandleSelectAchievementSelection(EAchievementCategory aAchievement, int aAchievementType, int aNumHeatResources)
	{
		switch (aAchievement)
		{
		case EAchievementCategory.Award:
			HandleSelectAwardSelection((EAwardType)aAchievementType, aNumHeatResources);
			break;
		case EAchievementCategory.Milestone:
			HandleSelectMilestoneSelection((EMilestoneType)aAchievementType, aNumHeatResources);
			break;
		}
	}

	/// <summary>
	/// Same confirmation flow as standard projects: Yes records heat and passes the milestone
	/// action on, and No reopens the milestone list.
	/// </summary>
	private void HandleSelectMilestoneSelection(EMilestoneType aMilestoneType, int aNumHeatResources)
	{
		PlayerAction achievementPlayerAction = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(MonoSingleton<GameManager>.Instance.Game.GameInfo.GetLocalIDWithPlayer(m_Player)).PlayerActionBank.GetAchievementPlayerAction(EAchievementCategory.Milestone, (int)aMilestoneType);
		GenericPopupInfo popupInfo = new GenericPopupInfo
		{
			YesButtonCallback = delegate
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.EnableFunctionalities(aValue: false);
				ResourceHelper.AddOrUpdate(achievementPlayerAction.GetActionEvent().ResourcesToSpend, EResourceType.Heat, aIsProd: false, aNumHeatResources);
				InvokeSelectActionCallback(achievementPlayerAction);
			},
			NoButtonCallback = delegate
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.TopActionButtons.OnClick(EActionType.Milestone);
			}
		};
		// The text is localized here rather than at show time. A milestone type with no case shows
		// an empty message.
		string text = string.Empty;
		switch (aMilestoneType)
		{
		case EMilestoneType.Terraformer:
			text = LocalizationInterface.GetLocalizedText("GameMessage/BuyMilestoneTerraformer");
			break;
		case EMilestoneType.Mayor:
			text = LocalizationInterface.GetLocalizedText("GameMessage/BuyMilestoneMayor");
			break;
		case EMilestoneType.Gardener:
			text = LocalizationInterface.GetLocalizedText("GameMessage/BuyMilestoneGardener");
			break;
		case EMilestoneType.Builder:
			text = LocalizationInterface.GetLocalizedText("GameMessage/BuyMilestoneBuilder");
			break;
		case EMilestoneType.Planner:
			text = LocalizationInterface.GetLocalizedText("GameMessage/BuyMilestonePlanner");
			break;
		}
		TM_GenericPopup.ShowOptionnal(EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText("Menus/Confirm"), text, popupInfo);
	}

	/// <summary>
	/// Mirrors the milestone flow for awards; No reopens the award list.
	/// </summary>
	private void HandleSelectAwardSelection(EAwardType aAwardType, int aNumHeatResources)
	{
		PlayerAction achievementPlayerAction = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(MonoSingleton<GameManager>.Instance.Game.GameInfo.GetLocalIDWithPlayer(m_Player)).PlayerActionBank.GetAchievementPlayerAction(EAchievementCategory.Award, (int)aAwardType);
		GenericPopupInfo popupInfo = new GenericPopupInfo
		{
			YesButtonCallback = delegate
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.EnableFunctionalities(aValue: false);
				ResourceHelper.AddOrUpdate(achievementPlayerAction.GetActionEvent().ResourcesToSpend, EResourceType.Heat, aIsProd: false, aNumHeatResources);
				InvokeSelectActionCallback(achievementPlayerAction);
			},
			NoButtonCallback = delegate
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.TopActionButtons.OnClick(EActionType.Award);
			}
		};
		string text = string.Empty;
		switch (aAwardType)
		{
		case EAwardType.Landlord:
			text = LocalizationInterface.GetLocalizedText("GameMessage/BuyAwardLandlord");
			break;
		case EAwardType.Banker:
			text = LocalizationInterface.GetLocalizedText("GameMessage/BuyAwardBanker");
			break;
		case EAwardType.Scientist:
			text = LocalizationInterface.GetLocalizedText("GameMessage/BuyAwardScientist");
			break;
		case EAwardType.Thermalist:
			text = LocalizationInterface.GetLocalizedText("GameMessage/BuyAwardThermalist");
			break;
		case EAwardType.Miner:
			text = LocalizationInterface.GetLocalizedText("GameMessage/BuyAwardMiner");
			break;
		}
		TM_GenericPopup.ShowOptionnal(EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText("Menus/Confirm"), text, popupInfo);
	}

	/// <summary>
	/// Confirms a heat or plant conversion, with the message showing the player's current
	/// conversion cost. No only closes the popup and leaves the turn waiting for another choice.
	/// </summary>
	public void HandleSelectConversionSelection(EResourceType aResourceType)
	{
		int localID = m_Player.LocalID;
		TM_Game game = MonoSingleton<GameManager>.Instance.Game;
		TM_PlayerBoardData playerBoardData = game.GameData.GetPlayerBoardData(localID);
		PlayerAction conversionPlayerAction = playerBoardData.PlayerActionBank.GetConversionPlayerAction(aResourceType);
		GenericPopupInfo popupInfo = new GenericPopupInfo
		{
			YesButtonCallback = delegate
			{
				game.HUD.EnableFunctionalities(aValue: false);
				InvokeSelectActionCallback(conversionPlayerAction);
			},
			NoButtonCallback = delegate
			{
			}
		};
		string text = string.Empty;
		int playerConversionCost = game.GetPlayerConversionCost(localID, aResourceType);
		switch (aResourceType)
		{
		case EResourceType.Heat:
			text = string.Format(LocalizationInterface.GetLocalizedText("GameMessage/ConversionHeat"), playerConversionCost);
			break;
		case EResourceType.Plant:
			text = string.Format(LocalizationInterface.GetLocalizedText("GameMessage/ConversionPlant"), playerConversionCost);
			popupInfo.Sprite = MonoSingleton<GameManager>.Instance.DataSet.ScreenResourceDataSet.GetTileIconByTileType(EGridTileType.Greenery);
			break;
		}
		TM_GenericPopup.ShowOptionnal(EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText("Menus/Confirm"), text, popupInfo);
	}

	/// <summary>
	/// Shown for a corporation's mandatory action. The popup offers only OK, so the action always
	/// goes to the pending callback. Corporations other than the two handled add no extra text.
	/// </summary>
	public void HandlePlayForcedAction(PlayerAction aCardAction)
	{
		GenericPopupInfo popupInfo = new GenericPopupInfo
		{
			OkButtonCallback = delegate
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.EnableFunctionalities(aValue: false);
				InvokeSelectActionCallback(aCardAction);
			}
		};
		TM_PlayerBoardData playerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(m_Player.LocalID);
		string text = string.Empty;
		switch (playerBoardData.Corporation)
		{
		case ECorporationType.Inventrix:
			text += "\n";
			text += LocalizationInterface.GetLocalizedText("GameMessage/ForcedActionInventrix");
			break;
		case ECorporationType.TharsusRepublic:
			popupInfo.Sprite = MonoSingleton<GameManager>.Instance.DataSet.ScreenResourceDataSet.GetTileIconByTileType(EGridTileType.City);
			text += "\n";
			text += LocalizationInterface.GetLocalizedText("GameMessage/ForcedActionTharsis");
			break;
		}
		GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText("Menus/Confirm"), LocalizationInterface.GetLocalizedText("GameMessage/ForcedActionConfirm") + " " + text, popupInfo);
	}

	/// <summary>
	/// On Yes, every child action that is a resource conversion gets the same steel, titanium and
	/// heat amounts, and then the blue card action itself is passed on. No reopens the card actions
	/// popup.
	/// </summary>
	public void HandlePlayBlueCardAction(BlueCardPlayerAction aBlueCardAction, int aNumSteelResources, int aNumTitaniumResources, int aNumHeatResources)
	{
		GenericPopupInfo popupInfo = new GenericPopupInfo
		{
			YesButtonCallback = delegate
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.EnableFunctionalities(aValue: false);
				for (int i = 0; i < aBlueCardAction.ChildActions.Count; i++)
				{
					if (aBlueCardAction.ChildActions[i] is ConvertResourcePlayerAction)
					{
						ConvertResourcePlayerAction convertAction = (ConvertResourcePlayerAction)aBlueCardAction.ChildActions[i];
						List<ResourceInformation> resourcesToSpend = convertAction.GetActionEvent().ResourcesToSpend;
						ResourceHelper.AddOrUpdate(resourcesToSpend, EResourceType.Steel, aIsProd: false, aNumSteelResources);
						ResourceHelper.AddOrUpdate(resourcesToSpend, EResourceType.Titanium, aIsProd: false, aNumTitaniumResources);
						ResourceHelper.AddOrUpdate(resourcesToSpend, EResourceType.Heat, aIsProd: false, aNumHeatResources);
					}
				}
				InvokeSelectActionCallback(aBlueCardAction);
			},
			NoButtonCallback = delegate
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.ShowPopup(EScreen.CardActionsPopup);
			}
		};
		TM_GenericPopup.ShowOptionnal(EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText("Menus/Confirm"), LocalizationInterface.GetLocalizedText("GameMessage/PlayBlueCardConfirm"), popupInfo);
	}

	public void HandlePlayCard(int aCardId, int aNumSteelResources, int aNumTitaniumResources, int aNumHeatResources)
	{
		// The action is fetched once for the callback. The confirmation text looks it up again
		// only to read the card's name.
		CardPlayerAction cardPlayerAction = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(MonoSingleton<GameManager>.Instance.Game.GameInfo.GetLocalIDWithPlayer(m_Player)).PlayerActionBank.GetCardPlayerAction(aCardId);
		TM_PlayerBoardData boardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(m_Player.LocalID);
		GenericPopupInfo popupInfo = new GenericPopupInfo
		{
			YesButtonCallback = delegate
			{
				MonoSingleton<GameManager>.Instance.Game.HUD.EnableFunctionalities(aValue: false);
				List<ResourceInformation> resourcesToSpend = cardPlayerAction.GetActionEvent().ResourcesToSpend;
				ResourceHelper.AddOrUpdate(resourcesToSpend, EResourceType.Steel, aIsProd: false, aNumSteelResources);
				ResourceHelper.AddOrUpdate(resourcesToSpend, EResourceType.Titanium, aIsProd: false, aNumTitaniumResources);
				ResourceHelper.AddOrUpdate(resourcesToSpend, EResourceType.Heat, aIsProd: false, aNumHeatResources);
				InvokeSelectActionCallback(cardPlayerAction);
			},
			NoButtonCallback = delegate
			{
				// No reopens the expanded hand focused on the same card in play mode. It uses the
				// hand captured when the popup was built.
				ExpandPlayerCardsScreen expandPlayerCardsScreen = MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.ExpandPlayerCardsScreen) as ExpandPlayerCardsScreen;
				expandPlayerCardsScreen.Initialize(m_Player.LocalID, aCardId, boardData.HandCards, ECardState.PlayCard);
			}
		};
		string text = string.Format(LocalizationInterface.GetLocalizedText("GameMessage/CardPlayConfirm"), MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(MonoSingleton<GameManager>.Instance.Game.GameInfo.GetLocalIDWithPlayer(m_Player)).PlayerActionBank.GetCardPlayerAction(aCardId).CardData.GetLocalizedName(aWithNumber: false));
		TM_GenericPopup.ShowOptionnal(EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText("Menus/Confirm"), text, popupInfo);
	}

	/// <summary>
	/// The callback is stored first so that a forced corporation action popup can answer it. The
	/// turn ends automatically only when there is no forced action, the game is not solo, no
	/// actions are left and the auto end turn setting is on. In every other case the agent waits
	/// for UI input.
	/// </summary>
	public void SelectAction(Action<PlayerAction> aCallback)
	{
		ResourcesToSpend.Clear();
		m_OnActionSelected = aCallback;
		if (HandleForcedAction() || MonoSingleton<GameManager>.Instance.Game.GameInfo.IsSoloModeGame() || m_Player.NbActionsLeft > 0 || !MonoSingleton<ApplicationManager>.Instance.Configuration.Settings.DoAutomaticallyEndTurn)
		{
			return;
		}
		EndTurnArgs aTurnArgs = new EndTurnArgs
		{
			Player = m_Player
		};
		TM_Player.RaiseEndTurn(this, aTurnArgs);
	}

	/// <summary>
	/// Shows at most one forced corporation action per call, oldest first, and removes it from the
	/// queue right after showing its popup. Returns true when one was shown.
	/// </summary>
	private bool HandleForcedAction()
	{
		int localIDWithPlayer = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetLocalIDWithPlayer(m_Player);
		TM_PlayerBoardData playerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(localIDWithPlayer);
		if (playerBoardData.ForcedCorporationActions.Count > 0)
		{
			PlayerAction aAction = playerBoardData.ForcedCorporationActions.First();
			HandlePlayForcedAction(aAction);
			playerBoardData.ForcedCorporationActions.RemoveAt(0);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clearing after the call makes each stored callback single-use.
	/// </summary>
	private void InvokeSelectActionCallback(PlayerAction aSelectedAction)
	{
		if (m_OnActionSelected != null)
		{
			m_OnActionSelected(aSelectedAction);
			m_OnActionSelected = null;
		}
	}

	/// <summary>
	/// In a custom game whose board already has a corporation, that corporation is reported at
	/// once. Otherwise the selection popup opens with HandleCorporationSelected as its callback,
	/// unless the popup is already shown.
	/// </summary>
	public void SelectCorporation(List<ECorporationType> aAvailableCorporations, Action<ECorporationType> aCallback)
	{
		m_OnCorporationSelected = aCallback;
		if (MonoSingleton<GameManager>.Instance.Game.GameInfo.IsCustomGame && MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(m_Player.LocalID).Corporation != ECorporationType.None)
		{
			HandleCorporationSelected(MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(m_Player.LocalID).Corporation);
		}
		else if (!MonoSingleton<ScreenManager>.Instance.IsScreenShown(EScreen.CorporationSelectionPopup))
		{
			Action<ECorporationType> aOnCorporationSelected = HandleCorporationSelected;
			object[] array = new object[2] { aAvailableCorporations, aOnCorporationSelected };
			MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.CorporationSelectionPopup, string.Empty, array);
		}
	}

	private void HandleCorporationSelected(ECorporationType aSelectedCorporation)
	{
		if (m_OnCorporationSelected != null)
		{
			SelectedCorporationID = (int)aSelectedCorporation;
			m_OnCorporationSelected(aSelectedCorporation);
		}
	}

	/// <summary>
	/// Resets the spend and selection state, then either reports an empty selection at once or
	/// opens the buy screen. With no cards offered, a notice appears unless the game is reloading,
	/// a tutorial is active or it is a custom game, and an empty list is handed back.
	/// </summary>
	public void SelectCardsToKeep(List<int> aAvailableCards, Action<List<int>> aCallback)
	{
		ResourcesToSpend.Clear();
		ClearSelectedCards();
		m_OnCardsSelected = aCallback;
		bool flag = TM_TutorialManager.Instance.IsTutorialActive();
		TM_Game game = MonoSingleton<GameManager>.Instance.Game;
		EStateMachine currentPhase = game.GameFlow.CurrentPhase;
		int localID = m_Player.LocalID;
		if (aAvailableCards.Count == 0)
		{
			if (!game.GameFlow.IsReloadingGame && !TM_TutorialManager.Instance.IsTutorialActive() && !game.GameInfo.IsCustomGame)
			{
				GenericPopup.Show(EGenericPopupPreset.YesOnly, string.Format(LocalizationInterface.GetLocalizedText("GameMessage/NoCardsResearch"), new object[0]), new GenericPopupInfo());
			}
			HandleCardsSelected();
		}
		else
		{
			// During player setup, two cases hand back an empty list without showing the screen:
			// custom games outside a tutorial, and tutorials whose setup for this player skips
			// selection. The tutorial setup is indexed by localID - 1.
			if (currentPhase == EStateMachine.PlayerSetup && ((game.GameInfo.IsCustomGame && !flag) || (flag && TM_TutorialManager.Instance.CurrentTMTutorial.CustomSetupData.CustomPlayers[localID - 1].SkipCardsSelection)))
			{
				HandleCardsSelected();
				return;
			}
			TM_GameData gameData = game.GameData;
			CardSelectionScreen.InitializationData aData = new CardSelectionScreen.InitializationData
			{
				AvailableCards = aAvailableCards,
				State = ESelectCardsState.BuyCards,
				OnCardsSelectedCallback = HandleCardsSelected,
				PlayerBoardData = gameData.GetPlayerBoardData(localID),
				Agent = this
			};
			// The card purchase cost is passed to the screen outside setup, or when the
			// corporation ID is not 0. Otherwise the screen gets no cost.
			if (currentPhase != EStateMachine.PlayerSetup || SelectedCorporationID != 0)
			{
				aData.CardPurchaseCost = gameData.CardPurchaseCost;
			}
			game.HUD.HUDScreenManager.ShowScreen(EScreen.CardSelectionScreen, string.Empty, aData);
		}
	}

	/// <summary>
	/// The callback receives the SelectedCardIDs list itself, and that list is cleared right after.
	/// A receiver that keeps the IDs must copy them.
	/// </summary>
	private void HandleCardsSelected()
	{
		if (m_OnCardsSelected != null)
		{
			m_OnCardsSelected(SelectedCardIDs);
		}
		m_OnCardsSelected = null;
		ClearSelectedCards();
		ResourcesToSpend.Clear();
	}

	/// <summary>
	/// Starts the end-game greenery phase. It computes how many conversions the plants allow,
	/// highlights valid tiles, shows the callout and the end turn button, and starts listening for
	/// taps. The phase ends through HandleLastPlantConversion, which stops the listening.
	/// </summary>
	public void SelectPlantConversion(Action<List<int>> aCallback)
	{
		TM_Game game = MonoSingleton<GameManager>.Instance.Game;
		m_OnPlantConversionSelected = aCallback;
		m_FinalConvertionSelectedTileIDs = new List<int>();
		TM_PlayerProductionResourceData plantResourceData = game.GameData.GetPlayerBoardData(m_Player.LocalID).ResourceBank[EResourceType.Plant];
		int playerConversionCost = game.GetPlayerConversionCost(m_Player, EResourceType.Plant);
		m_NbAvailableConversions = plantResourceData.Quantity / playerConversionCost;
		UpdateLastPlantConversionHighlight(game.GameInfo.CurrentPlayerLocalId, m_FinalConvertionSelectedTileIDs);
		ShowLastPlantConversionCallout();
		game.HUD.CurrentPlayerTab.UpdateInfoPannel();
		game.HUD.CurrentPlayerTab.EndTurnPanel.ShowEndTurnButton();
		MonoSingleton<InputManager>.Instance.OnTouchUpTrigger += HandleEndGamePhaseInput;
	}

	public void HandleEndGamePhaseInput(InputData aInputData)
	{
		TM_Game game = MonoSingleton<GameManager>.Instance.Game;
		int playerID = m_Player.LocalID;
		// Taps over UI, or taps that hit no object, are ignored.
		if (aInputData.IsOverUI || !aInputData.TouchedGameObjects.Any((GameObject go) => go != null))
		{
			return;
		}
		// Uses the parent tile of the first touched object. Only highlighted tiles pass: valid
		// greenery spots and tiles already converted.
		HexagonalBoardTile aTargetedBoardTile = aInputData.TouchedGameObjects.First().GetComponentInParent<HexagonalBoardTile>();
		if (!aTargetedBoardTile.IsHighlighted())
		{
			return;
		}
		HUDScreen hud = game.HUD;
		if (hud.DisplayedPlayerLocalId != playerID)
		{
			hud.ChangePlayer(playerID);
		}
		int plantConversionCost = game.GetPlayerConversionCost(m_Player, EResourceType.Plant);
		// Returns when no conversions remain or the tile was already used, so each tile converts
		// at most once.
		if (m_NbAvailableConversions <= 0 || m_FinalConvertionSelectedTileIDs.Contains(aTargetedBoardTile.BoardTileID))
		{
			return;
		}
		// Input is unsubscribed while the conversion runs and resubscribed in its completion
		// callback, so a second tap cannot start an overlapping conversion.
		MonoSingleton<InputManager>.Instance.OnTouchUpTrigger -= HandleEndGamePhaseInput;
		game.HUD.CurrentPlayerTab.PanelSecondaryInfos.SetActive(false);
		game.Board.UnhighlightAllTiles();
		m_FinalConvertionSelectedTileIDs.Add(aTargetedBoardTile.BoardTileID);
		PlayerActionBank actionBank = game.GameData.GetPlayerBoardData(playerID).PlayerActionBank;
		m_Player.ConvertPlantOnTile(aTargetedBoardTile.BoardTileID, delegate
		{
			MonoSingleton<InputManager>.Instance.OnTouchUpTrigger += HandleEndGamePhaseInput;
			game.HUD.CurrentPlayerTab.PanelSecondaryInfos.SetActive(true);
			// Recomputes the remaining conversions from the new plant stock, using the cost read
			// before the tap, then resets the bank's cached action values.
			LateUpdateLastPlantConversionPhase(playerID, plantConversionCost);
			actionBank.ResetAllActionCachedValues();
		});
	}

	private void LateUpdateLastPlantConversionPhase(int aPlayerLocalID, int aPlantConversionCost)
	{
		TM_Game game = MonoSingleton<GameManager>.Instance.Game;
		int quantity = game.GameData.GetPlayerBoardData(aPlayerLocalID).ResourceBank.Plant.Quantity;
		m_NbAvailableConversions = quantity / aPlantConversionCost;
		UpdateLastPlantConversionHighlight(aPlayerLocalID, m_FinalConvertionSelectedTileIDs);
		ShowLastPlantConversionCallout();
	}

	/// <summary>
	/// Clears all highlights and re-highlights greenery placement spots only while conversions
	/// remain. Then it marks each converted tile in the player's highlight color.
	/// </summary>
	private void UpdateLastPlantConversionHighlight(int aPlayerLocalID, List<int> aSelectedTileIDList)
	{
		TM_Game game = MonoSingleton<GameManager>.Instance.Game;
		game.Board.UnhighlightAllTiles();
		if (m_NbAvailableConversions > 0)
		{
			TilePlacementController tilePlacementController = new TilePlacementController(aPlayerLocalID);
			tilePlacementController.HighlightTiles(ETilePlacementRules.GreeneryRules);
		}
		PlayerColorDefinition playerColorDefinition = MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorDefinition(game.GameData.GetPlayerBoardData(aPlayerLocalID).PlayerColor);
		foreach (int aTargetedTileID in aSelectedTileIDList)
		{
			game.Board.HighlightTile(aTargetedTileID, playerColorDefinition.HighlightColor, playerColorDefinition.HighlightColor);
		}
	}

	/// <summary>
	/// Ends the phase: stops the tap listening, clears highlights, reports the converted tiles,
	/// hides the callout and empties the list. The callback gets the same list instance that is
	/// cleared afterwards.
	/// </summary>
	public void HandleLastPlantConversion()
	{
		TM_Game game = MonoSingleton<GameManager>.Instance.Game;
		MonoSingleton<InputManager>.Instance.OnTouchUpTrigger -= HandleEndGamePhaseInput;
		game.Board.UnhighlightAllTiles();
		if (m_OnPlantConversionSelected != null)
		{
			m_OnPlantConversionSelected(m_FinalConvertionSelectedTileIDs);
		}
		MonoSingleton<GameManager>.Instance.Game.HUD.Callout.Hide();
		m_FinalConvertionSelectedTileIDs.Clear();
	}

	/// <summary>
	/// With conversions left, the callout shows the remaining count and the end turn button reads
	/// as pass. With none left, the callout says there is no more greenery and the button reads as
	/// done.
	/// </summary>
	private void ShowLastPlantConversionCallout()
	{
		string aBodyText;
		string aHeadText;
		if (m_NbAvailableConversions > 0)
		{
			aBodyText = string.Format(LocalizationInterface.GetLocalizedText("EndGame/placegreenery"), m_NbAvailableConversions);
			aHeadText = LocalizationInterface.GetLocalizedText("Board/tab_pass");
		}
		else
		{
			aBodyText = LocalizationInterface.GetLocalizedText("EndGame/nomoregreenery");
			aHeadText = LocalizationInterface.GetLocalizedText("Menus/Done");
		}
		HUDScreen hud = MonoSingleton<GameManager>.Instance.Game.HUD;
		hud.Callout.Hide();
		hud.Callout.Show(aBodyText, false, -1f, EPlayerColor.None, null, string.Empty);
		// The button label is uppercased before display.
		hud.CurrentPlayerTab.EndTurnPanel.Text.text = aHeadText.ToUpper();
	}

	/// <summary>
	/// With exactly one card available, that card is taken without showing the screen. Otherwise
	/// the screen opens with the count to pick and the cards already drafted, and
	/// OnDraftCardSelected runs when the player confirms.
	/// </summary>
	public void SelectDraftCard(DraftCardEvent aDraftCardEvent, int aCardCountToSelect)
	{
		m_DraftCardEvent = aDraftCardEvent;
		ClearSelectedCards();
		if (aDraftCardEvent.AvailableCards.Count == 1)
		{
			SelectedCardIDs = new List<int>(aDraftCardEvent.AvailableCards);
			OnDraftCardSelected();
			return;
		}
		NumCardsToSelect = aCardCountToSelect;
		TM_Game game = MonoSingleton<GameManager>.Instance.Game;
		TM_GameData gameData = game.GameData;
		CardSelectionScreen.InitializationData aData = new CardSelectionScreen.InitializationData
		{
			AvailableCards = aDraftCardEvent.AvailableCards.ToList(),
			State = ESelectCardsState.DraftSelection,
			OnCardsSelectedCallback = OnDraftCardSelected,
			SelectedDraftCards = aDraftCardEvent.SelectedCards.ToList(),
			PlayerBoardData = gameData.GetPlayerBoardData(m_Player.LocalID),
			Agent = this,
			CardPurchaseCost = gameData.CardPurchaseCost
		};
		game.HUD.HUDScreenManager.ShowScreen(EScreen.CardSelectionScreen, string.Empty, aData);
	}

	/// <summary>
	/// Appends the picks to the draft event in selection order, then resets the count and the list
	/// and releases the event.
	/// </summary>
	private void OnDraftCardSelected()
	{
		for (int i = 0; i < SelectedCardIDs.Count; i++)
		{
			int item = SelectedCardIDs[i];
			m_DraftCardEvent.SelectedCards.Add(item);
		}
		NumCardsToSelect = 0;
		ClearSelectedCards();
		m_DraftCardEvent = null;
	}
}
