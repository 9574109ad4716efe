/*
 * Asset that maps each victory point kind to the prefab that displays it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VictoryPointUIData
{
   public ECardVPEffect VPEffect;
   public GameObject VPEffectPrefab;
}

public class VPEffectUIDataSet : ScriptableObject
{
    [Header("Action Prefabs")]
    [SerializeField] List<VictoryPointUIData> m_VictoryPointUIData = new List<VictoryPointUIData>();


    /// <summary>
    /// Linear search: the first entry with a matching kind wins if several share it, and null comes
    /// back when none matches.
    /// </summary>
    public GameObject GetPrefabByVPEffect(ECardVPEffect aVPEffect)
    {
        for (int i = 0; i < m_VictoryPointUIData.Count; ++i)
        {
            if (m_VictoryPointUIData[i].VPEffect == aVPEffect)
            {
                return m_VictoryPointUIData[i].VPEffectPrefab;
            }
        }
        return null;
    }
}
