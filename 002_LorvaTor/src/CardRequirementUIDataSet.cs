/*
 * Asset that maps each requirement type to the UI prefab that draws it, filled in the inspector as
 * a serialized list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardRequirementUIDataSet : ScriptableObject
{
    [Header("Requirement Prefabs")]
    [SerializeField]
    private List<RequirementUIData> m_RequirementUIData = new List<RequirementUIData>();

    #region Public methods

    public GameObject GetPrefabByRequirementType(ECardRequirement aCardRequirement)
    {
        // Linear search that returns the first matching entry, so later duplicates are ignored; no
        // match gives null, which the caller logs and skips.
        for (int i = 0; i < m_RequirementUIData.Count; i++)
        {
            if (m_RequirementUIData[i].CardRequirement == aCardRequirement)
            {
                return m_RequirementUIData[i].CardRequirementPrefab;
            }
        }

        return null;
    }

    #endregion
}

#region RequirementUIData Class

[System.Serializable]
public class RequirementUIData
{
    public ECardRequirement CardRequirement;
    public GameObject CardRequirementPrefab;
}
#endregion
