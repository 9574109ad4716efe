/*
 * Builds a card's action icons. It looks each action's type up in the data set, instantiates the
 * matching prefab and configures it. Blue player actions go to a separate container when one is
 * assigned, and to the main container otherwise. The most recently built action UI is remembered
 * so that resource changes can be forwarded to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardActionController : MonoBehaviour
{
    [Header("Action Container")]
    public          Transform                m_ActionContainer;
    public          Transform                m_BlueCardActionContainer;
    [Header("Actions")]
    [SerializeField] private CardActionUIDataSet m_CardActionUIDataSet;

    /// <summary>
    /// Holds only the last action UI that was built. Earlier ones are no longer reachable from
    /// here.
    /// </summary>
    private BaseCardActionUI m_BaseCardActionUI;

    public void ConfigureActions(List<TM_CardAction> aCardActions)
    {
        for (int i = 0; i < aCardActions.Count; i++)
        {
            ConfigureBaseAction(aCardActions[i]);
        }
    }

    /// <summary>
    /// Only actions flagged as blue player actions are built. ConfigureBaseAction still chooses
    /// their container.
    /// </summary>
    public void ConfigureBlueCardActions(List<TM_CardAction> aCardActions)
    {
        for (int i = 0; i < aCardActions.Count; i++)
        {
            if (aCardActions[i].IsBluePlayerAction)
            {
                ConfigureBaseAction(aCardActions[i]);
            }
        }
    }
    
    private void ConfigureBaseAction(TM_CardAction aCardAction)
    {
        Transform parent = m_ActionContainer;
        if (aCardAction.IsBluePlayerAction && m_BlueCardActionContainer != null)
        {
            parent = m_BlueCardActionContainer;
        }
        
        GameObject actionPrefab = m_CardActionUIDataSet.GetPrefabByRequirementType(aCardAction.ActionType);
        if (actionPrefab != null)
        {
            GameObject actionGameObject = Instantiate(actionPrefab, parent);
            m_BaseCardActionUI = actionGameObject.GetComponent<BaseCardActionUI>();
            m_BaseCardActionUI.ConfigureCardActionUI(aCardAction);
            // Rebuilds the layout immediately, so the new element's size is correct within the
            // same frame.
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(actionGameObject.GetComponent<RectTransform>());
        }
        else
        {
            // When no prefab is found, a warning is logged and m_BaseCardActionUI keeps its
            // previous value.
            Debug.LogWarning("Missing Action Prefab: " + aCardAction.ActionType);
        }
    }

    public void TryChangeResourceAmount(EResourceType aResourceType, int aAmount)
    {
        // Only the last-built UI is checked. If that UI is not a spend-for-action UI, the call
        // does nothing, even if an earlier one was.
        if (m_BaseCardActionUI != null && m_BaseCardActionUI is SpendForActionActionUI)
        {
            ((SpendForActionActionUI) m_BaseCardActionUI).TryUpdateResourceUI(aResourceType, aAmount);
        }
    }
}
