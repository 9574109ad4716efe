/*
 * Models a possible player move as a tree of actions. Each node has its own cost, playability
 * check, AI score and event builder, and the public Get methods combine these with the results of
 * its children. The cached values are built around the Evaluate methods, so after game state
 * changes the matching Reset method has to run, recursing into children when they are affected. A
 * child's position fixes its ActionID, and the dotted path of IDs from the bank's root action
 * downward is written into each GameActionEvent. GetPlayerActionByPathID reads that path back to
 * find the action again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using UnityEngine;
using UnityEngine.Assertions;

[Serializable]
public abstract class PlayerAction : IDisposable
{
    /// <summary>
    /// The log line names the runtime type by its last dot-separated segment, so a type named
    /// A.B.CardAction is logged as CardAction. Each cached value is bound here to the method that
    /// computes it.
    /// </summary>
    public PlayerAction(int aPlayerID)
    {
        LorvaTor.LoggerModule.Logger.Log("Creating action of type " + base.GetType().ToString().Split('.').Last(), ELogType.PlayerActions);
        PlayerID = aPlayerID;
        ParentAction = null;
        ChildActions = new List<PlayerAction>();

        m_EvaluableGameData = new CachedValue<TM_GameData>(GetCurrentGameDataCopy);
        m_ActionEvent = new CachedValue<GameActionEvent>(CreateActionEvent);

        m_CanPlayAction = new CachedValue<bool>(EvaluateCanPlayAction);

        m_AIValue = new CachedValue<float>(EvaluateAIValue);
        m_AICost = new CachedValue<float>(EvaluateAICost);
        m_AIPoints = new CachedValue<float>(EvaluateAIPoints);
    }
    public bool IsCorporationAction;

    /// <summary>
    /// Only mandatory actions have their costs checked and summed into a parent's cost. Only a
    /// mandatory child that cannot be played makes its parent unplayable, so optional children may
    /// fail freely.
    /// </summary>
    public bool IsMandatory = true;
    public PlayerAction ParentAction { get; private set; }
    public List<PlayerAction> ChildActions { get; private set; }
    public virtual int ActionID { get; set; }
    private Dictionary<TM_ResourceData, int> m_ExtraResourcesAllowedToSpend;
    /// <summary>
    /// Holds, for each costed resource, the amount the player would have left after paying this
    /// action's combined cost. Reading it fills it on demand through the cost check. For an action
    /// that is not mandatory, that check returns before filling it, so the getter then returns
    /// null.
    /// </summary>
    public Dictionary<TM_ResourceData, int> ExtraResourcesAllowedToSpend
    {
        get
        {
            if (m_ExtraResourcesAllowedToSpend == null)
                EvaluateCanAffordActionCost();

            return m_ExtraResourcesAllowedToSpend;
        }
        private set
        {
            m_ExtraResourcesAllowedToSpend = value;
        }
    }

    public int PlayerID { get; protected set; }
    protected AIPlayerDynamicValues m_PlayerDynamicValues => m_PlayerBoardData.PlayerDynamicValues;
    /// <summary>
    /// Looked up from the live game data on every read, not from the copy returned by
    /// GetEvaluableGameData.
    /// </summary>
    protected TM_PlayerBoardData m_PlayerBoardData => GameManager.Instance.Game.GameData.GetPlayerBoardData(PlayerID);
    protected TM_PassiveValues m_PlayerPassiveValues => m_PlayerBoardData.PassiveValues;

    /// <summary>
    /// Passing null and 0, as RemoveChildAction does, detaches the action. Without a parent it
    /// becomes a root, and its path ID is just its own ActionID.
    /// </summary>
    public void SetParentAction(PlayerAction aParentAction, int aActionID)
    {
        ParentAction = aParentAction;
        ActionID = aActionID;
    }

    /// <summary>
    /// A parent's value and cost include its children's cached results. After a change deep in the
    /// tree, the reset therefore has to start at a node above it with aDoResetChildren set;
    /// resetting only the child leaves the parent's sum stale.
    /// </summary>
    public void ResetAIValues(bool aDoResetChildren)
    {
        m_AIValue.Reset();
        m_AICost.Reset();
        m_AIPoints.Reset();

        if (aDoResetChildren)
        {
            foreach (PlayerAction childAction in ChildActions)
                childAction.ResetAIValues(aDoResetChildren);
        }
    }

    /// <summary>
    /// Only the root's game data copy is ever read, through GetEvaluableGameData. A reset that does
    /// not include the root leaves the whole tree reading the old copy.
    /// </summary>
    public void ResetCachedPlayabilityValues(bool aDoResetChildren)
    {
        m_EvaluableGameData.Reset();
        m_CanPlayAction.Reset();

        if (aDoResetChildren)
        {
            foreach (PlayerAction childAction in ChildActions)
                childAction.ResetCachedPlayabilityValues(aDoResetChildren);
        }
    }

    public void ResetActionEvent(bool aDoResetChildren)
    {
        m_ActionEvent.Reset();

        if (aDoResetChildren)
        {
            foreach (PlayerAction childAction in ChildActions)
                childAction.ResetActionEvent(aDoResetChildren);
        }
    }

    public void ResetAllCachedValues(bool aDoResetChildren)
    {
        ResetAIValues(aDoResetChildren);
        ResetCachedPlayabilityValues(aDoResetChildren);
        ResetActionEvent(aDoResetChildren);
    }

    /// <summary>
    /// A null child is logged and ignored rather than added.
    /// </summary>
    public void AddChildAction(PlayerAction aChildAction)
    {
        if (aChildAction == null)
        {
            Debug.LogWarning("One null player action added as child action. On action of type: " + GetActionNameInfo());
            return;
        }

        ChildActions.Add(aChildAction);
        // The child's ActionID is its index in ChildActions, and that index forms one part of the
        // dotted path ID. Removing an earlier child shifts the later ones and renumbers them, so
        // their IDs keep matching their positions.
        aChildAction.SetParentAction(this, ChildActions.Count - 1);
    }

    /// <summary>
    /// Returns the first direct child, in list order, that is a TPlayerAction or derives from it,
    /// or null when none matches.
    /// </summary>
    public TPlayerAction GetChildAction<TPlayerAction>() where TPlayerAction : PlayerAction
    {
        for (int i = 0; i < ChildActions.Count; i++)
        {
            TPlayerAction childActionImpl = ChildActions[i] as TPlayerAction;
            if (childActionImpl != null)
                return childActionImpl;
        }

        return null;
    }

    /// <summary>
    /// Removes only the first matching direct child; any further matches stay.
    /// </summary>
    public void RemoveChildAction<TPlayerAction>() where TPlayerAction : PlayerAction
    {
        for (int i = 0; i < ChildActions.Count; i++)
        {
            TPlayerAction childActionImpl = ChildActions[i] as TPlayerAction;
            if (childActionImpl != null)
            {
                RemoveChildAction(childActionImpl);
                return;
            }
        }
    }

    /// <summary>
    /// Detaching first clears the child's parent and sets its ID to 0. The remaining children are
    /// then renumbered from 0, so with children A, B and C, removing A gives B ID 0 and C ID 1. If
    /// the action was not a child, the list is unchanged but the action is still detached.
    /// </summary>
    public void RemoveChildAction(PlayerAction aChildAction)
    {
        string errorMessage = string.Format("The player action {0} isn't a child of {1}.", aChildAction.GetActionNameInfo(), this.GetActionNameInfo());

        aChildAction.SetParentAction(null, 0);
        ChildActions.Remove(aChildAction);
        for (int i = 0; i < ChildActions.Count; i++)
            ChildActions[i].ActionID = i;
    }

    /// <summary>
    /// Appends matches to the caller's list without clearing it; the returning overload below
    /// starts from an empty list.
    /// </summary>
    public void GetChildActions<TPlayerAction>(List<TPlayerAction> aPlayerActions) where TPlayerAction : PlayerAction
    {
        for (int i = 0; i < ChildActions.Count; i++)
        {
            TPlayerAction childActionImpl = ChildActions[i] as TPlayerAction;
            if (childActionImpl != null)
                aPlayerActions.Add(childActionImpl);
        }
    }
    public List<TPlayerAction> GetChildActions<TPlayerAction>() where TPlayerAction : PlayerAction
    {
        List<TPlayerAction> playerActions = new List<TPlayerAction>(ChildActions.Count);
        GetChildActions(playerActions);
        return playerActions;
    }

    /// <summary>
    /// Walks depth-first in pre-order, testing each child before its own descendants. For a root
    /// with children A (which has child A1) and B, the result is A, A1, B. The node it is called on
    /// is not included.
    /// </summary>
    public void GetAllChildActions<TPlayerAction>(List<TPlayerAction> aPlayerActions) where TPlayerAction : PlayerAction
    {
        for (int i = 0; i < ChildActions.Count; i++)
        {
            TPlayerAction childActionImpl = ChildActions[i] as TPlayerAction;
            if (childActionImpl != null)
                aPlayerActions.Add(childActionImpl);

            ChildActions[i].GetAllChildActions(aPlayerActions);
        }
    }

    public List<TPlayerAction> GetAllChildActions<TPlayerAction>() where TPlayerAction : PlayerAction
    {
        List<TPlayerAction> playerActions = new List<TPlayerAction>(ChildActions.Count);
        GetAllChildActions(playerActions);
        return playerActions;
    }

    /// <summary>
    /// Skipping compares exact runtime types, so a subclass of a listed type is not skipped. A
    /// skipped child's whole subtree is left out as well, and a null type array skips nothing.
    /// </summary>
    public void GetAllChildActionsAndSkipSpecified<TPlayerAction>(List<TPlayerAction> aPlayerActions, Type[] aPlayerActionTypesToSkip) where TPlayerAction : PlayerAction
    {
        for (int i = 0; i < ChildActions.Count; i++)
        {
            if (aPlayerActionTypesToSkip != null && Array.Exists(aPlayerActionTypesToSkip, p => p == ChildActions[i].GetType()))
                continue;

            TPlayerAction childActionImpl = ChildActions[i] as TPlayerAction;
            if (childActionImpl != null)
                aPlayerActions.Add(childActionImpl);

            ChildActions[i].GetAllChildActionsAndSkipSpecified(aPlayerActions, aPlayerActionTypesToSkip);
        }
    }

    public List<TPlayerAction> GetAllChildActionsAndSkipSpecified<TPlayerAction>(Type[] aPlayerActionTypesToSkip) where TPlayerAction : PlayerAction
    {
        List<TPlayerAction> playerActions = new List<TPlayerAction>(ChildActions.Count);
        GetAllChildActionsAndSkipSpecified(playerActions, aPlayerActionTypesToSkip);
        return playerActions;
    }

    /// <summary>
    /// Applies this action's dynamic value modifiers and then its children's, down the whole tree.
    /// The removal hook below walks the tree in the same parent-first order.
    /// </summary>
    public void OnPlayerActionAddedToActionBank()
    {
        AddDyamicValuesModifiers();

        foreach (PlayerAction childAction in ChildActions)
            childAction.OnPlayerActionAddedToActionBank();
    }

    public void OnPlayerActionRemovedFromActionBank()
    {
        RemoveDyamicValuesModifiers();

        foreach (PlayerAction childAction in ChildActions)
            childAction.OnPlayerActionRemovedFromActionBank();
    }

    private CachedValue<TM_GameData> m_EvaluableGameData;
    private CachedValue<GameActionEvent> m_ActionEvent;
    /// <summary>
    /// Every node in a tree reads the one copy cached on its root, so the whole tree evaluates
    /// against shared data.
    /// </summary>
    public TM_GameData GetEvaluableGameData()
    {
        PlayerAction root = GetRootAction();
        return root.m_EvaluableGameData.GetSetValue();
    }
    private TM_GameData GetCurrentGameDataCopy()
    {
        return GameManager.Instance.Game.GameData.Copy<TM_GameData>();
    }

    protected virtual void AddDyamicValuesModifiers() { }
    protected virtual void RemoveDyamicValuesModifiers() { }

    protected CachedValue<bool> m_CanPlayAction;
    protected CachedValue<float> m_AIValue;
    protected CachedValue<float> m_AICost;
    protected CachedValue<float> m_AIPoints;

    public float GetAIPoints()
    {
        return m_AIPoints.GetSetValue();
    }
    /// <summary>
    /// Points are value per unit of cost, with the cost floored at 1 so that small or zero costs
    /// cannot inflate the score. A value of 6 at cost 3 gives 2, while a value of 6 at cost 0 or
    /// 0.5 gives 6.
    /// </summary>
    protected virtual float EvaluateAIPoints()
    {
        float aiValue = GetAIValue() / Mathf.Max(1f, GetAICost());
        return aiValue;
    }

    public float GetAIValue()
    {
        return m_AIValue.GetSetValue();
    }
    /// <summary>
    /// Adds the AI value of each child that can currently be played to this action's own value,
    /// unless an override of IsAIValueRecursive turns that off. Children that cannot be played add
    /// nothing.
    /// </summary>
    public float EvaluateAIValue()
    {
        float aiValue = EvaluateAIValueSpecific();

        if (IsAIValueRecursive())
        {
            foreach (PlayerAction childAction in ChildActions)
            {
                if (childAction.CanPlayAction())
                    aiValue += childAction.GetAIValue();
            }
        }

        return aiValue;
    }

    protected virtual bool IsAIValueRecursive()
    {
        return true;
    }

    public float GetAICost()
    {
        return m_AICost.GetSetValue();
    }
    /// <summary>
    /// Unlike the value, the cost includes every playable child's cost, and no override can turn
    /// that off.
    /// </summary>
    private float EvaluateAICost()
    {
        float aiCost = EvaluateAICostSpecific();

        foreach (PlayerAction childAction in ChildActions)
        {
            if (childAction.CanPlayAction())
                aiCost += childAction.GetAICost();
        }

        return aiCost;
    }

    public bool CanPlayAction()
    {
        return m_CanPlayAction.GetSetValue();
    }
    /// <summary>
    /// Checks the combined resource cost first, then the subclass rule, then each mandatory child.
    /// The UpdateEvaluableGameData hook runs only after this action has passed its own checks and
    /// before any child is asked.
    /// </summary>
    private bool EvaluateCanPlayAction()
    {
        if (!EvaluateCanAffordActionCost())
            return false;

        if (!EvaluateCanPlayActionSpecific())
            return false;

        UpdateEvaluableGameData();
        foreach (PlayerAction childAction in ChildActions)
        {
            if (childAction.IsMandatory)
            {
                if (!childAction.CanPlayAction())
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// An optional action passes at once and leaves ExtraResourcesAllowedToSpend untouched.
    /// </summary>
    private bool EvaluateCanAffordActionCost()
    {
        if (!IsMandatory)
            return true;

        // A fresh dictionary is made on each check. If a later resource fails, entries already
        // added for earlier resources stay in it.
        ExtraResourcesAllowedToSpend = new Dictionary<TM_ResourceData, int>();

        Dictionary<TM_ResourceData, int> resourcesModifiers = EvaluateResourcesModifiers();

        // Only negative entries are costs; gains are neither checked nor recorded.
        foreach (TM_ResourceData resourceType in resourcesModifiers.Keys)
        {
            if (resourcesModifiers[resourceType] < 0) // resource cost
            {
                // production cost must leave at least the minimum production after cost is applied
                int finalResourceValue = 0;
                if (resourceType.IsProduction)
                    finalResourceValue = m_PlayerBoardData.ResourceBank[resourceType.ResourceType].ProductionQuantity + resourcesModifiers[resourceType];
                else
                    finalResourceValue = m_PlayerBoardData.ResourceBank[resourceType.ResourceType].Quantity + resourcesModifiers[resourceType];

                // Stock may drop to exactly 0, and production to exactly its minimum. With 10 in
                // stock and a cost of -3, 7 is left and stored. With production 1, a cost of -2
                // and a minimum of 0, -1 is left and the action cannot be afforded.
                if (finalResourceValue < (resourceType.IsProduction ? m_PlayerBoardData.ResourceBank[resourceType.ResourceType].MinimumProduction : 0))
                    return false;

                ExtraResourcesAllowedToSpend.Add(resourceType, finalResourceValue);
            }
        }

        return true;
    }

    protected virtual Dictionary<TM_ResourceData, int> EvaluateResourcesCost()
    {
        return new Dictionary<TM_ResourceData, int>();
    }

    /// <summary>
    /// Sums this action's own cost with the recursive modifiers of every mandatory child, adding
    /// entries for the same resource together. For example, an own cost of {Money: -5} and a
    /// child's {Money: -2, Plant: 1} give {Money: -7, Plant: 1}. The dictionary from
    /// EvaluateResourcesCost is summed into in place.
    /// </summary>
    private Dictionary<TM_ResourceData, int> EvaluateResourcesModifiers()
    {
        Dictionary<TM_ResourceData, int> evaluatedResources = EvaluateResourcesCost();

        foreach (PlayerAction childAction in ChildActions)
        {
            if (childAction.IsMandatory)
            {
                Dictionary<TM_ResourceData, int> childActionResources = childAction.EvaluateResourcesModifiers();

                foreach (TM_ResourceData resourceType in childActionResources.Keys)
                {
                    if (evaluatedResources.ContainsKey(resourceType))
                    {
                        evaluatedResources[resourceType] += childActionResources[resourceType];
                    }
                    else
                    {
                        evaluatedResources.Add(resourceType, childActionResources[resourceType]);
                    }
                }
            }
        }

        return evaluatedResources;
    }

    public GameActionEvent GetActionEvent()
    {
        return m_ActionEvent.GetSetValue();
    }

    /// <summary>
    /// Builds this action's event and attaches, as sub-events, the cached events of children that
    /// can currently be played. It then stamps the event with the player and the dotted path ID.
    /// </summary>
    public GameActionEvent CreateActionEvent()
    {
        GameActionEvent gameActionEvent = CreateActionEventSpecific();

        foreach (PlayerAction childAction in ChildActions)
        {
            if (childAction.CanPlayAction())
            {
                GameActionEvent childGameActionEvent = childAction.GetActionEvent();
                gameActionEvent.SubActionEvents.Add(childGameActionEvent);
            }
        }

        gameActionEvent.PlayerLocalID = PlayerID;
        gameActionEvent.GameActionID = CreateGameActionIDString();
        return gameActionEvent;
    }

    /// <summary>
    /// Joins ActionIDs from the root downward with dots. A root with ID 12, its child at index 0
    /// and that child's child at index 2 give "12.0.2".
    /// </summary>
    private string CreateGameActionIDString()
    {
        string actioniDString = this.ActionID.ToString();

        if (ParentAction == null)
        {
            return actioniDString;
        }
        else
        {
            return ParentAction.CreateGameActionIDString() + "." + actioniDString;
        }
    }

    public abstract float EvaluateAIValueSpecific();
    protected abstract float EvaluateAICostSpecific();
    protected abstract bool EvaluateCanPlayActionSpecific();
    public abstract GameActionEvent CreateActionEventSpecific();

    public abstract bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent);

    public abstract void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback);

    protected virtual void UpdateEvaluableGameData() { }

    public virtual void AskUserForInput(Action aCallback)
    {
        throw new NotImplementedException("USERS NEED TO OVERRIDE THIS IF REQUIRE INPUT");
    }

    public virtual string GetPlayerLogString(GameActionEvent aActionEvent)
    {
        return string.Empty;
    }

    public override string ToString()
    {
        return "(" + ActionID + ") " + GetType();
    }

    public virtual string GetActionNameInfo()
    {
        return ToString();
    }

    /// <summary>
    /// Reverses CreateGameActionIDString: the first part is looked up by ID among the player's bank
    /// actions, and each later part is taken as a child index. int.Parse throws a FormatException
    /// on any part that is not a whole number. Resolving a root that is in both the bank's
    /// ForcedActions and the player's ForcedCorporationActions also removes it from
    /// ForcedCorporationActions.
    /// </summary>
    public static PlayerAction GetPlayerActionByPathID(string aPathID, int aPlayerID)
    {
        PlayerActionBank playerActionBank = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID).PlayerActionBank;
 
        List<int> pathIDs = aPathID.Split('.').Select(int.Parse).Cast<int>().ToList();

        int firstIndex = pathIDs[0];
        pathIDs.RemoveAt(0);
        PlayerAction action = playerActionBank.GetPlayerActionByID(firstIndex);

        if (playerActionBank.ForcedActions.Contains(action))
        {
            var playerData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
            if (playerData.ForcedCorporationActions.Contains(action))
            {
                playerData.ForcedCorporationActions.Remove(action);
            }
        }

        if (pathIDs.Count == 0)
            return action;
        return GetPlayerActionByPathID(action, pathIDs);
    }

    /// <summary>
    /// The index list is consumed from the front as the walk goes down. An index past the end is
    /// logged and replaced by the last child's index, so with three children, index 5 resolves to
    /// child 2. With no children the search ends with null.
    /// </summary>
    private static PlayerAction GetPlayerActionByPathID(PlayerAction player, List<int> aPathIDs)
    {
        int firstIndex = aPathIDs[0];
        aPathIDs.RemoveAt(0);

        int childActionCount = player.ChildActions.Count;
        if (firstIndex >= childActionCount)
        {
            Debug.LogError("Child action index " + firstIndex + " is out of bounds for action type '" + player.GetType() + "'. Is this a mismatch between a savegame and previous game state?");
            if (childActionCount > 0)
            {
                firstIndex = childActionCount - 1;
                Debug.LogWarning("\tTrying lower child action index " + firstIndex + ", child action type: " + player.ChildActions[firstIndex].GetType());
            }
            else
            {
                return null;
            }
        }
        PlayerAction action = player.ChildActions[firstIndex];

        if (aPathIDs.Count == 0)
            return action;
        return GetPlayerActionByPathID(action, aPathIDs);
    }

    /// <summary>
    /// Runs the subclass handler, then clears only this action's own playability cache and marks
    /// the event handled. Children's caches and the AI caches are left for the caller to reset.
    /// </summary>
    public void PlayAction(GameActionEvent aGameActionEvent, Action aCallback)
    {
        Debug.Log("Handling game action event of type: " + GetActionNameInfo());
        HandleGameActionEvent(aGameActionEvent, aCallback);
        ResetCachedPlayabilityValues(false);

        aGameActionEvent.ActionHasBeenHandled = true;
    }

    /// <summary>
    /// Replaces this action's cached event with the given one, then finds each sub-event's action
    /// by its path ID and repeats the step there. Sub-events whose path cannot be resolved are
    /// skipped. Lookups go through the player's bank, so the path IDs have to match the bank's
    /// current trees.
    /// </summary>
    public void RecursiveForceSetActionEvent(GameActionEvent aActionEvent)
    {
        m_ActionEvent.ForceSetValue(aActionEvent);
        for (int i = 0; i < aActionEvent.SubActionEvents.Count; i++)
        {
            GameActionEvent childEvent = aActionEvent.SubActionEvents[i];
            PlayerAction action = GetPlayerActionByPathID(childEvent.GameActionID, childEvent.PlayerLocalID);
            if (action == null)
                continue;
            action.RecursiveForceSetActionEvent(childEvent);
        }
    }

    public PlayerAction GetRootAction()
    {
        if (ParentAction == null)
            return this;
        else
            return ParentAction.GetRootAction();
    }

    /// <summary>
    /// Cleared before it is invoked, so the callback runs at most once, and a new callback set from
    /// inside it is kept.
    /// </summary>
    private Action m_EndOfPlayCallback;
    protected void SetEndOfPlayCallback(Action aPlayCallback)
    {
        m_EndOfPlayCallback = aPlayCallback;
    }
    protected void ConsumeEndOfPlayCallback()
    {
        if (m_EndOfPlayCallback == null)
            return;

        Action endOfPlayCallback = m_EndOfPlayCallback;
        m_EndOfPlayCallback = null;
        endOfPlayCallback();
    }

    #region Dispose
    /// <summary>
    /// Set only at the end of disposal, so a second Dispose call does nothing, while the flag is
    /// still false during CustomDispose.
    /// </summary>
    private bool m_IsDisposing;
    /// <summary>
    /// After this, ChildActions is null, so methods that walk the children can no longer be used on
    /// this action. The children themselves are not disposed here.
    /// </summary>
    private void Dispose(bool aIsDisposing)
    {
        if (m_IsDisposing)
            return;

        if (aIsDisposing)
            CustomDispose();

        m_EndOfPlayCallback = null;
        ChildActions = null;
        m_IsDisposing = true;
    }

    /// <summary>
    /// Detaches this action from a parent that is not itself being disposed, which also renumbers
    /// the remaining siblings.
    /// </summary>
    protected virtual void CustomDispose()
    {
        if (ParentAction != null && !ParentAction.m_IsDisposing)
            ParentAction.RemoveChildAction(this);
    }
    #endregion Dispose

    void IDisposable.Dispose()
    {
        Dispose(true);
    }
}
