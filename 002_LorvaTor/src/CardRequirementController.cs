/*
 * Builds a card's requirement icons. For each requirement it finds a prefab by requirement type in
 * the data set, instantiates it under the container, and lets the prefab's BaseCardRequirementUI
 * fill itself from the data.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardRequirementController : MonoBehaviour
{
    [Header("Requirement Container")]
    [SerializeField]
    private Transform m_RequirementContainer;
    [Header("Requirements")]
    [SerializeField]
    private CardRequirementUIDataSet m_CardRequirementUIDataSet;

    #region Public Methods

    public void ConfigureRequirements(List<TM_CardRequirement> aCardRequirements)
    {
        for (int i = 0; i < aCardRequirements.Count; i++)
        {
            // List order sets child order in the container; nothing here removes earlier children,
            // so calling again adds more.
            ConfigureBaseRequirement(aCardRequirements[i]);
        }
    }

    #endregion

    #region Private Methods

    private void ConfigureBaseRequirement(TM_CardRequirement aCardRequirement)
    {
        GameObject cardUIRequirement = m_CardRequirementUIDataSet.GetPrefabByRequirementType(aCardRequirement.RequirementType);

        if (cardUIRequirement != null)
        {
            var instanceCardUIRequirement = Instantiate(cardUIRequirement, m_RequirementContainer);
            // The prefab must carry a BaseCardRequirementUI, or GetComponent returns null and the
            // next call throws.
            var cardRequirementUI = instanceCardUIRequirement.GetComponent<BaseCardRequirementUI>();
            cardRequirementUI.ConfigureCardRequirementUI(aCardRequirement);
        }
        else
        {
            // A type without a prefab is only logged and skipped.
            Debug.Log("Missing Requirement!: " + aCardRequirement.RequirementType);
        }
    }

    #endregion
}
