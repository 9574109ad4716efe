/*
 * Asset that maps each card action type to its UI prefab. The lookup scans the list in order and
 * returns the first match, or null when there is none.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardActionUIDataSet : ScriptableObject
{
    [Header("Action Prefabs")]
    [SerializeField] private List<ActionUIData> m_ActionUIData = new List<ActionUIData>();

    public GameObject GetPrefabByRequirementType(ECardAction aCardAction)
    {
        for (int i = 0; i < m_ActionUIData.Count; i++)
        {
            if (m_ActionUIData[i].CardAction == aCardAction)
            {
                return m_ActionUIData[i].CardActionPrefab;
            }
        }

        return null;
    }
}

/// <summary>
/// One list entry, serializable so the mapping can be edited as a list in the inspector.
/// </summary>
[System.Serializable]
public class ActionUIData
{
    public ECardAction CardAction;
    public GameObject  CardActionPrefab;
}
