/*
 * Shows a choice action as its option actions side by side. For each option it looks up a prefab
 * by action type in the data set, builds and configures that prefab with the option, and parents
 * it under the container. It places an "or" separator between each pair of neighbouring options.
 */
using UnityEngine;

public class ActionChoiceActionUI : BaseCardActionUI
{
    [SerializeField] private CardActionUIDataSet m_CardActionUIDataSet;
    [SerializeField] private GameObject          m_OrPrefab;
    [SerializeField] private Transform           m_Container;

    public override void ConfigureCardActionUI(TM_CardAction aCardAction)
    {
        ActionChoiceAction actionChoice = aCardAction as ActionChoiceAction;
        // Any action that is not a choice action leaves the container empty.
        if (actionChoice == null)
        {
            return;
        }

        for (int i = 0; i < actionChoice.ChoiceActions.Count; i++)
        {
            TM_CardAction cardAction = actionChoice.ChoiceActions[i];
            GameObject    prefab     = m_CardActionUIDataSet.GetPrefabByRequirementType(cardAction.ActionType);

            // An option with no prefab is skipped, but the separator check below still runs for
            // it.
            if (prefab != null)
            {
                BaseCardActionUI uiCardAction = Instantiate(prefab).GetComponent<BaseCardActionUI>();
                uiCardAction.ConfigureCardActionUI(cardAction);
                // Passing false keeps the prefab's local position, rotation and scale instead of
                // preserving its world placement.
                uiCardAction.gameObject.transform.SetParent(m_Container, false);
            }

            // Separators go only between items. With three options, i runs 0 to 2 and separators
            // are added after 0 and 1, which gives two.
            if (i < actionChoice.ChoiceActions.Count - 1)
            {
                Instantiate(m_OrPrefab, m_Container);
            }
        }
    }
}
