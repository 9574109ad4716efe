/*
 * Creates one choice button per card effect or card action, each holding an embedded UI prefab set
 * up for that entry. Both overloads instantiate the shared choice prefab and look up the entry's
 * UI prefab in a data set by its type. They embed it through ConfigureActionChoice and pass the
 * entry to the embedded UI component. A button is added for every entry even when its UI can't be
 * configured. The returned list therefore has the same length and order as the input, which
 * callers index by position.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

public class CardChoiceFactory : MonoBehaviour
{
    [SerializeField]
    private CardActionChoice m_CardActionChoicePrefab;

    [SerializeField]
    private CardEffectUIDataSet m_CardEffectUIDataSet;

    [SerializeField]
    private CardActionUIDataSet m_CardActionUIDataSet;

    public List<CardActionChoice> CreateChoiceButtons(List<TM_CardEffect> aCardEffects)
    {
        List<CardActionChoice> actionChoices = new List<CardActionChoice>();

        for (int i = 0; i < aCardEffects.Count; i++)
        {
            var choicePrefab = Instantiate(m_CardActionChoicePrefab);

            // Unlike in the action overload, the looked-up prefab is passed on without a null
            // check.
            var prefabGo = choicePrefab.ConfigureActionChoice(m_CardEffectUIDataSet.GetPrefabForCardEffect(aCardEffects[i].EffectType));
            var cardEffectUI = prefabGo.GetComponent<BaseCardEffectUI>();
            if (cardEffectUI != null)
            {
                cardEffectUI.ConfigureCardEffectUI(aCardEffects[i]);
            }
            else
            {
                Debug.LogWarning("[CardChoiceFactory] - Could not configure a choice prefab for effect of type: " + aCardEffects[i].EffectType);
            }

            actionChoices.Add(choicePrefab);
        }

        return actionChoices;
    }

    public List<CardActionChoice> CreateChoiceButtons(List<TM_CardAction> aCardActions)
    {
        List<CardActionChoice> actionChoices = new List<CardActionChoice>();

        for (int i = 0; i < aCardActions.Count; i++)
        {
            var choicePrefab = Instantiate(m_CardActionChoicePrefab);

            var prefab = m_CardActionUIDataSet.GetPrefabByRequirementType(aCardActions[i].ActionType);

            // A missing prefab leaves the choice button empty, but it is still added below, which
            // keeps the indices aligned.
            if (prefab != null)
            {
                var prefabGo = choicePrefab.ConfigureActionChoice(prefab);
                var cardActionUI = prefabGo.GetComponent<BaseCardActionUI>();
                if (cardActionUI != null)
                {
                    cardActionUI.ConfigureCardActionUI(aCardActions[i]);
                }
                else
                {
                    Debug.LogWarning("[CardChoiceFactory] - Could not configure a choice prefab for action of type: " + aCardActions[i].ActionType);
                }
            }
            actionChoices.Add(choicePrefab);
        }

        return actionChoices;
    }

}
