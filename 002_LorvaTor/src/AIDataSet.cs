/*
 * Unity ScriptableObject asset that maps each AI level to its AIValuesDataSet through a serialized
 * list of level/value pairs.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIDataSet : ScriptableObject
{
    [System.Serializable]
    public class AIDataSetKeyValue
    {
        public EAILevel AILevel;
        public AIValuesDataSet ValuesDataSet;
    }

    public List<AIDataSetKeyValue> ValuesDataSet = new List<AIDataSetKeyValue>();

    /// <summary>
    /// Linear scan that returns the first matching entry, so later duplicates are ignored; null on
    /// no match or an empty list.
    /// </summary>
    public AIValuesDataSet GetAIValuesDataSetByAIType(EAILevel aAILevel)
    {
        AIValuesDataSet aiValuesDataset = null;
        for (int i = 0; i < ValuesDataSet.Count; i++)
        {
            if (ValuesDataSet[i].AILevel == aAILevel)
            {
                aiValuesDataset = ValuesDataSet[i].ValuesDataSet;
                break;
            }
        }
        return aiValuesDataset;
    }
}
