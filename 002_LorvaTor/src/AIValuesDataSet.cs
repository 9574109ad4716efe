/*
 * Unity asset wrapping one AIPlayerDynamicValues instance for editing.
 */
using UnityEngine;

public class AIValuesDataSet : ScriptableObject
{
    public AIPlayerDynamicValues Values = new AIPlayerDynamicValues();
}
