/*
 * Keeps one player's actions in three category lists plus a combined list that most lookups scan
 * in order, returning the first match. AddAction gives each new action the next number from a
 * counter that only goes up, files it, runs the tree's bank hook and then raises OnAddAction.
 * RemoveAction runs the removal hook, drops the action from AvailableActions only and records it
 * in RemovedActions. A removed action can therefore still be found by ID until ResetActionBank
 * rebuilds the combined list from the passive and forced actions.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class PlayerActionBank : BaseData
{
    public enum EPlayerActionCategory
    {
        AvailableActions,
        PassiveEffectActions,
        ForcedActions
    }

    public PlayerActionBank(int aPlayerID)
    {
        m_PlayerID = aPlayerID;

        AvailableActions = new List<PlayerAction>();
        AllActions = new List<PlayerAction>();
        PassiveEffectActions = new List<PlayerAction>();
        ForcedActions = new List<PlayerAction>();
        RemovedActions = new HashSet<PlayerAction>();
    }

    private int m_PlayerID;
    public int NextAvailableActionID { get; private set; }
    public List<PlayerAction> PassiveEffectActions { get; private set; }
    public List<PlayerAction> AvailableActions { get; private set; }
    public List<PlayerAction> ForcedActions { get; private set; }
    private List<PlayerAction> AllActions { get; set; }
    public HashSet<PlayerAction> RemovedActions { get; private set; }

    /// <summary>
    /// The copy gets new lists and a new set that hold the same action objects, so changes to an
    /// action are shared while list membership is not. The OnAddAction subscribers and the ID
    /// counter carry over.
    /// </summary>
    protected override BaseData Copy()
    {
        return new PlayerActionBank(m_PlayerID)
        {
            OnAddAction = OnAddAction,
            NextAvailableActionID = this.NextAvailableActionID,
            AvailableActions = new List<PlayerAction>(this.AvailableActions),
            PassiveEffectActions = new List<PlayerAction>(this.PassiveEffectActions),
            AllActions = new List<PlayerAction>(this.AllActions),
            ForcedActions = new List<PlayerAction>(this.ForcedActions),
            RemovedActions = new HashSet<PlayerAction>(this.RemovedActions)
        };
    }

    /// <summary>
    /// Post-increment, so the first action gets 0 and the next gets 1. ResetActionBank does not
    /// touch the counter, so it never goes back.
    /// </summary>
    private int GetActionID()
    {
        return NextAvailableActionID++;
    }

    /// <summary>
    /// Returns the first action with that ID, or logs a warning and returns null.
    /// </summary>
    public PlayerAction GetPlayerActionByID(int aPlayerActionID)
    {
        for (int i = 0; i < AllActions.Count; i++)
            if (AllActions[i].ActionID == aPlayerActionID)
                return AllActions[i];

        Debug.LogWarning("There are no player actions with ID " + aPlayerActionID + " in player action bank of player " + m_PlayerID);
        return null;
    }

    public event Action<PlayerAction> OnAddAction;
    /// <summary>
    /// The ID is set before the action is filed and before its hook and subscribers run. A category
    /// value outside the three listed puts the action only into the combined list.
    /// </summary>
    public void AddAction(PlayerAction aActionToAdd, EPlayerActionCategory aActionCategory = EPlayerActionCategory.AvailableActions)
    {
        aActionToAdd.ActionID = GetActionID();

        switch (aActionCategory)
        {
            case EPlayerActionCategory.AvailableActions:
                AvailableActions.Add(aActionToAdd);
                break;
            case EPlayerActionCategory.ForcedActions:
                ForcedActions.Add(aActionToAdd);
                break;
            case EPlayerActionCategory.PassiveEffectActions:
                PassiveEffectActions.Add(aActionToAdd);
                break;
        }

        AllActions.Add(aActionToAdd);
        aActionToAdd.OnPlayerActionAddedToActionBank();

        if (OnAddAction != null)
            OnAddAction(aActionToAdd);
    }

    /// <summary>
    /// Every action goes into AvailableActions and is numbered in list order.
    /// </summary>
    public void AddActions(List<PlayerAction> aActionsToAdd)
    {
        for (int i = 0; i < aActionsToAdd.Count; i++)
            AddAction(aActionsToAdd[i]);
    }

    /// <summary>
    /// Only AvailableActions loses the action. A passive or forced action stays in its list, and
    /// every action stays in the combined list.
    /// </summary>
    public void RemoveAction(PlayerAction aActionToRemove)
    {
        aActionToRemove.OnPlayerActionRemovedFromActionBank();
        bool testIfPlayerActionHasBeenRemoved = AvailableActions.Remove(aActionToRemove);
        RemovedActions.Add(aActionToRemove);
    }

    public void RemoveActions(List<PlayerAction> aActionsToRemove)
    {
        for (int i = 0; i < aActionsToRemove.Count; i++)
            RemoveAction(aActionsToRemove[i]);
    }

    /// <summary>
    /// Keeps the passive and forced actions in the combined list and drops everything else. Those
    /// two lists and the ID counter are left as they are.
    /// </summary>
    public void ResetActionBank()
    {
        AvailableActions.Clear();
        RemovedActions.Clear();
        AllActions.Clear();
        AllActions.AddRange(PassiveEffectActions);
        AllActions.AddRange(ForcedActions);
    }

    /// <summary>
    /// Resets every cached value in each action tree of the combined list, children included.
    /// </summary>
    public void ResetAllActionCachedValues()
    {
        for (int i = 0; i < AllActions.Count; i++)
        {
            PlayerAction action = AllActions[i];
            action.ResetAllCachedValues(true);
        }
    }

    public PlayerAction GetStandardProjectPlayerAction(EStandardProject aStandardProjectType)
    {
        foreach (PlayerAction action in AllActions)
            if (action is StandardProjectPlayerAction && ((StandardProjectPlayerAction)action).StandardProjectType == aStandardProjectType)
                return action;

        return null;
    }

    /// <summary>
    /// Only heat and plant map to conversion actions; any other resource returns null. Matching is
    /// on the exact runtime type, so subclasses do not match.
    /// </summary>
    public PlayerAction GetConversionPlayerAction(EResourceType aConversionType)
    {
        Type conversionType = null;
        switch (aConversionType)
        {
            case EResourceType.Heat:
                conversionType = typeof(HeatConversionPlayerAction);
                break;
            case EResourceType.Plant:
                conversionType = typeof(PlantConversionPlayerAction);
                break;
        }

        if (conversionType != null)
        {
            foreach (PlayerAction action in AllActions)
                if (action.GetType() == conversionType)
                    return action;
        }

        return null;
    }

    /// <summary>
    /// The achievement type is compared with the int value of the award or milestone enum.
    /// </summary>
    public PlayerAction GetAchievementPlayerAction(EAchievementCategory aAchievementCategory, int aAchievementType)
    {
        switch (aAchievementCategory)
        {
            case EAchievementCategory.Award:
                foreach (PlayerAction action in AllActions)
                    if (action is AwardPlayerAction && (int)((AwardPlayerAction)action).AwardType == aAchievementType)
                        return action;
                break;
            case EAchievementCategory.Milestone:
                foreach (PlayerAction action in AllActions)
                    if (action is MilestonePlayerAction && (int)((MilestonePlayerAction)action).MilestoneType == aAchievementType)
                        return action;
                break;
        }

        return null;
    }

    public CardPlayerAction GetCardPlayerAction(int aCardID)
    {
        CardPlayerAction cardPlayerAction = FindCardPlayerAction(aCardID, AllActions);

        return cardPlayerAction;
    }

    /// <summary>
    /// Searches only the actions recorded by RemoveAction, a set that ResetActionBank empties.
    /// </summary>
    public CardPlayerAction GetRemovedCardPlayerAction(int aCardID)
    {
        CardPlayerAction cardPlayerAction = FindCardPlayerAction(aCardID, RemovedActions);

        return cardPlayerAction;
    }

    private static CardPlayerAction FindCardPlayerAction(int aCardID, IEnumerable<PlayerAction> aPlayerActions)
    {
        foreach (PlayerAction action in aPlayerActions)
        {
            CardPlayerAction cardPlayerAction = action as CardPlayerAction;
            if (cardPlayerAction != null && cardPlayerAction.CardData.CardId == aCardID)
                return cardPlayerAction;
        }

        return null;
    }

    public List<BlueCardPlayerAction> GetAllBlueCardPlayerAction()
    {
        List<BlueCardPlayerAction> blueCardPlayerAction = new List<BlueCardPlayerAction>();
        foreach (PlayerAction action in AllActions)
            if (action is BlueCardPlayerAction)
                blueCardPlayerAction.Add(action as BlueCardPlayerAction);
        
        return blueCardPlayerAction;
    }

    /// <summary>
    /// A missing card is logged as an error and gives null, unlike GetCardPlayerAction, which
    /// returns null without logging.
    /// </summary>
    public BlueCardPlayerAction GetBlueCardPlayerAction(int aCardID)
    {
        foreach (PlayerAction action in AllActions)
            if (action is BlueCardPlayerAction && ((BlueCardPlayerAction)action).CardID == aCardID)
                return action as BlueCardPlayerAction;

        Debug.LogError("Was unable to find blue card player action with card ID: " + aCardID);
        return null;
    }

    public EndTurnPlayerAction GetEndTurnPlayerAction()
    {
        foreach (PlayerAction action in AllActions)
            if (action is EndTurnPlayerAction)
                return action as EndTurnPlayerAction;

        Debug.LogError("Was unable to find end turn player action.");
        return null;
    }
}
