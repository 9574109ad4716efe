/*
 * Base component that renders one card requirement from its data.
 */
using UnityEngine;

public abstract class BaseCardRequirementUI : MonoBehaviour
{
    #region Public Methods

    public abstract void ConfigureCardRequirementUI(TM_CardRequirement aCardRequirement);

    #endregion
}
