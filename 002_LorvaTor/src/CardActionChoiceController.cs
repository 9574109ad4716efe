/*
 * Builds a row of selectable buttons for a list of card effects or card actions, then reports the
 * picked index to a callback. Initialize creates the buttons through the factory, gives each its
 * list position and click handler, and parents them under the container.
 * ConfigureButtonsWithPlayerActions then disables entries that can't be played or that the
 * tutorial excludes, and preselects the first enabled one. Every lookup is by index, so button
 * positions must match the order of the lists passed in. OnConfirm sends the current
 * SelectedAction to the callback stored by SetCallback.
 */
using System.Collections.Generic;
using System;
using LorvaTor;
using UnityEngine;

public class CardActionChoiceController : MonoBehaviour
{
    [SerializeField]
    private CardChoiceFactory m_CardChoiceFactory;

    [SerializeField]
    private Transform m_CardChoiceContainer;

    private List<CardActionChoice> m_CardActionChoices = new List<CardActionChoice>();
    private Action<int> m_Callback;

    public int SelectedAction { get; private set; }

    public void Initialize(List<TM_CardEffect> aCardEffects)
    {
        m_CardActionChoices = m_CardChoiceFactory.CreateChoiceButtons(aCardEffects);
        ConfigureActionChoices();
    }

    public void Initialize(List<TM_CardAction> aCardActions)
    {
        m_CardActionChoices = m_CardChoiceFactory.CreateChoiceButtons(aCardActions);
        ConfigureActionChoices();
    }

    private void ConfigureActionChoices()
    {
        ConfigureCardChoiceButtons();
        AddToContainer();
    }

    /// <summary>
    /// aPlayerActions must be in the same order as the buttons. Its count must not exceed theirs,
    /// or the indexing throws.
    /// </summary>
    public void ConfigureButtonsWithPlayerActions(List<PlayerAction> aPlayerActions)
    {
        for (int i = 0; i < aPlayerActions.Count; i++)
        {
            if (!aPlayerActions[i].CanPlayAction())
            {
                m_CardActionChoices[i].DisableButton();
            }
        }

        if (TM_TutorialManager.Instance.IsTutorialActive())
        {
            // -1 means no forced choice. Otherwise every button except the forced index is
            // disabled; for example, forced index 1 with three choices leaves only the second
            // enabled.
            if (TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep.ForcedActionMultipleChoiceIndex != -1)
            {
                for (int i = 0; i < aPlayerActions.Count; i++)
                {
                    if (i != TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep.ForcedActionMultipleChoiceIndex)
                    {
                        m_CardActionChoices[i].DisableButton();
                    }
                }
            }
        }

        // This runs after all disabling, so the default selection lands on a button the player can
        // press.
        HighlightFirstElement();
    }

    public void SetCallback(Action<int> aCallback)
    {
        m_Callback = aCallback;
    }

    /// <summary>
    /// Nothing happens when no callback was set.
    /// </summary>
    public void OnConfirm()
    {
        if (m_Callback != null)
        {
            m_Callback(SelectedAction);
        }
    }

    /// <summary>
    /// If no button is interactable, SelectedAction keeps its previous value, which is 0 before any
    /// selection.
    /// </summary>
    private void HighlightFirstElement()
    {
        for (int i = 0; i < m_CardActionChoices.Count; i++)
        {
            if (m_CardActionChoices[i].IsInteractable())
            {
                this.SelectedAction = i;
                m_CardActionChoices[i].SetHighlight(true);
                return;
            }
        }
    }

    private void AddToContainer()
    {
        for (int i = 0; i < m_CardActionChoices.Count; i++)
        {
            m_CardActionChoices[i].transform.SetParent(m_CardChoiceContainer, false);
        }
    }

    private void ConfigureCardChoiceButtons()
    {
        for (int i = 0; i < m_CardActionChoices.Count; i++)
        {
            m_CardActionChoices[i].ConfigureButton(i, OnChoiceClicked);
        }
    }

    /// <summary>
    /// Each button's Index, not its list position, is compared with the clicked index. The matching
    /// button is highlighted and all others are cleared.
    /// </summary>
    private void OnChoiceClicked(int index)
    {
        this.SelectedAction = index;
        
        for (int i = 0; i < m_CardActionChoices.Count; i++)
        {
            if(m_CardActionChoices[i].Index == SelectedAction)
            {
                m_CardActionChoices[i].SetHighlight(true);
            }
            else
            {
                m_CardActionChoices[i].SetHighlight(false);
            }
        }
    }

}
