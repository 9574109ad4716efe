/*
 * Groups several alternative player actions as optional children and resolves by picking one of
 * them. Each constructor turns card effects, card actions or ready-made actions into child
 * actions, marks them as not mandatory and skips any effect that yields no action. A human picks
 * on the card-action choice screen, and its callback writes the chosen child's ID and event into
 * this action's event. The AI does the same for the playable child with the highest positive
 * value. Until TargetChildActionID is set, the event still needs input.
 */
using System.Collections.Generic;
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;

public class ActionChoicePlayerAction : PlayerAction
{
	/// <summary>
	/// Card offering the choice; it is passed on to the choice screen.
	/// </summary>
	private int m_CardID = -1;

	public ActionChoicePlayerAction(int aPlayerID, int aCardID, List<TM_CardEffect> aCardChoices) : base(aPlayerID)
	{
		m_CardID = aCardID;
		// The shared creation args carry the player and card into each effect's action. An effect
		// that returns null adds no option.
		PlayerActionCreationArgs args = new PlayerActionCreationArgs();
		args.PlayerID = aPlayerID;
		args.CardID = aCardID;
		PlayerAction tempPlayerAction = null;

		for (int i = 0; i < aCardChoices.Count; i++)
		{
			tempPlayerAction = aCardChoices[i].CreatePlayerAction(args);

			if (tempPlayerAction != null)
			{
				// Options are not mandatory because only the chosen one is played.
				tempPlayerAction.IsMandatory = false;
				AddChildAction(tempPlayerAction);
			}
		}
	}

	public ActionChoicePlayerAction(int aPlayerID, int aCardID, List<TM_CardAction> aCardChoices) : base(aPlayerID)
	{
		m_CardID = aCardID;
		PlayerActionCreationArgs args = new PlayerActionCreationArgs();
		args.PlayerID = aPlayerID;
		args.CardID = aCardID;
		PlayerAction tempPlayerAction = null;

		for (int i = 0; i < aCardChoices.Count; i++)
		{
			tempPlayerAction = aCardChoices[i].CreatePlayerAction(args);

			if (tempPlayerAction != null)
			{
				tempPlayerAction.IsMandatory = false;
				AddChildAction(tempPlayerAction);
			}
		}
	}

	/// <summary>
	/// These instances are used directly, so their IsMandatory flag is changed in place and they
	/// become children of this action.
	/// </summary>
	public ActionChoicePlayerAction(int aPlayerID, int aCardID, List<PlayerAction> aCardChoices) : base(aPlayerID) 
	{
		m_CardID = aCardID;

		foreach (PlayerAction playerAction in aCardChoices)
		{
			playerAction.IsMandatory = false;
			AddChildAction(playerAction);
		}
	}

    /// <summary>
    /// The choice is playable when at least one option is playable; with no children it returns
    /// false.
    /// </summary>
    protected override bool EvaluateCanPlayActionSpecific()
    {
		for (int i = 0; i < ChildActions.Count; i++)
		{
			if (ChildActions[i].CanPlayAction())
			{
				return true;
			}
		}

		return false;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
	{
		// -1 means no option has been picked yet; OnActionChosen or EvaluateAIValueSpecific sets a
		// real child ID.
		return aGameActionEvent.TargetChildActionID == -1;
	}

	public override void AskUserForInput(Action aCallback)
	{
		// The callback is stored first so that OnActionChosen can finish play later. Sub-events
		// left by an earlier pick are cleared before the screen opens.
		SetEndOfPlayCallback(aCallback);
		GameActionEvent actionEvent = GetActionEvent();
		actionEvent.SubActionEvents.Clear();

		ChooseCardActionInitInfo initInfo = new ChooseCardActionInitInfo() { PlayerID = PlayerID, CardID = m_CardID, PlayerActionChoices = ChildActions, Callback = OnActionChosen };
		MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.ChooseCardActionCardScreen,string.Empty, initInfo, null);

		// Show resource panel to let the user the hypothetical resources he will earn with card actions
		List<EResourceType> listResources = new List<EResourceType>();
		// Only steal-resource options contribute a resource type, and the panel opens only when at
		// least one is found.
		for (int i = 0; i < ChildActions.Count; i++)
		{
			if (ChildActions[i] is StealResourcePlayerAction)
			{
				StealResourcePlayerAction stealResourceAction = (StealResourcePlayerAction)ChildActions[i];
				listResources.Add(stealResourceAction.ResourceType);
			}
		}

		if (listResources.Count > 0)
		{
			HUD_PlayerTabs hud = MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTabs;
			hud.ShowResourcePanel(listResources);
		}
	}

	/// <summary>
	/// aActionIndex indexes ChildActions in the order they were added, so index 1 is the second
	/// option given to the constructor. The chosen child's event becomes the only sub-event, and
	/// the end-of-play callback is consumed last, after the event is filled.
	/// </summary>
	void OnActionChosen(int aActionIndex)
	{
		MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(EScreen.ChooseCardActionCardScreen);

		GameActionEvent actionEvent = GetActionEvent();
		actionEvent.TargetChildActionID = ChildActions[aActionIndex].ActionID;
		actionEvent.SubActionEvents.Clear();
		actionEvent.SubActionEvents.Add(ChildActions[aActionIndex].GetActionEvent());

		// Hide resource panel
		HUD_PlayerTabs hud = MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTabs;
		hud.HideResourcePanel();

		ConsumeEndOfPlayCallback();
	}

    protected override float EvaluateAICostSpecific()
	{
		return 0;
	}

	public override float EvaluateAIValueSpecific()
	{
		// Keeps the playable child with the highest AI value. The comparison is strict, so ties
		// keep the earlier child: values 0, 3, 3 select index 1 and return 3.
		int bestValueIndex = -1;
		float bestValue = 0f;

		for (int i = 0; i < ChildActions.Count; i++)
		{
			if (ChildActions[i].CanPlayAction() && bestValue < ChildActions[i].GetAIValue())
			{
				bestValueIndex = i;
				bestValue = ChildActions[i].GetAIValue();
			}
		}

		// The pick is written into the event only for a positive best value. If every value is
		// zero or less, this returns 0 and leaves the event unchosen.
		if (bestValue > 0)
		{
			GameActionEvent actionEvent = GetActionEvent();
			actionEvent.SubActionEvents.Clear();
			actionEvent.SubActionEvents.Add(ChildActions[bestValueIndex].GetActionEvent());
			actionEvent.TargetChildActionID = ChildActions[bestValueIndex].ActionID;
		}

		return bestValue;
	}

    protected override bool IsAIValueRecursive()
    {
        return false;
    }

	public override GameActionEvent CreateActionEventSpecific()
	{
		GameActionEvent actionEvent = new GameActionEvent(PlayerID, MonoSingleton<GameManager>.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.ActionChoice);

		return actionEvent;
	}

	/// <summary>
	/// The choice changes no game state itself; it only runs the callback, if one is given.
	/// </summary>
	public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
	{
		if (aCallback != null)
		{
			aCallback();
		}
	}
}
