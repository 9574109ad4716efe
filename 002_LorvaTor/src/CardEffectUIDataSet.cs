/*
 * Maps card effect types to UI prefabs through a list edited as an asset. Lookup is a linear scan
 * that returns the first matching entry's prefab, or null when nothing matches, so any later
 * duplicate entries are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EffectUIDataSet
{
    public ECardEffect CardEffect;
    public GameObject CardEffectPrefab;
}

public class CardEffectUIDataSet : ScriptableObject
{
    [Header("Effects")]
    [SerializeField]
    private List<EffectUIDataSet> m_EffectUIData = new List<EffectUIDataSet>();

    public GameObject GetPrefabForCardEffect(ECardEffect aCardEffect)
    {
        for (int i = 0; i < m_EffectUIData.Count; i++)
        {
            if (m_EffectUIData[i].CardEffect == aCardEffect)
            {
                return m_EffectUIData[i].CardEffectPrefab;
            }
        }

        return null;
    }
}
