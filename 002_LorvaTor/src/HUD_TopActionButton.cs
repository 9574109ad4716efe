using LorvaTor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Class to handle logic for the top action buttons. Not to be confused with this class's siblings, which collectively
/// make up the buttons at the top of the game screen.
/// </summary>
public class HUD_TopActionButton : MonoBehaviour
{
    //============================================================================================
    // FIELDS
    //============================================================================================
    [Header("Action Type")]
    [SerializeField]
    private EActionType ActionType;

    [Header("Indicators and Buttons")]
    [SerializeField]
    private GameObject SelectedStateObjects;
    [SerializeField]
    private Button ActionButton;
    
    /// <summary>
    /// Pressed and selected are tracked apart so releasing a press keeps a selected button
    /// highlighted.
    /// </summary>
    private bool m_IsPressed = false;
    private bool m_IsSelected = false;


    //============================================================================================
    // PUBLIC FUNCTIONS
    //============================================================================================
    public EActionType GetActionType()
    {
        return ActionType;
    }


    /// <summary>
    /// Sets the UI for the button to be in the selected state, or not. It'll still be in the pressed state if the 
    /// player is currently pressing the button.
    /// </summary>
    /// <param name="aActivate"></param>
    public void EnableSelectedState(bool aActivate)
    {
        m_IsSelected = aActivate;
        UpdateButtonState();
    }


    /// <summary>
    /// Sets the button active or not, in order to disable players interacting with it.
    /// </summary>
    /// <param name="aActive"></param>
    public void EnableButton(bool aActive)
    {
        ActionButton.interactable = aActive;
    }


    /// <summary>
    /// If the button is in the selected state, or being pressed, it'll update the associated UI to reflect that state.
    /// </summary>
    private void UpdateButtonState()
    {
        // SelectedStateObjects must be assigned, unlike in the toggle popup button.
        SelectedStateObjects.SetActive(m_IsSelected || m_IsPressed);
    }


    //============================================================================================
    // CALLBACK FUNCTIONS
    //============================================================================================
    /// <summary>
    /// Called when the player clicks on the top action button.
    /// </summary>
    public void OnClick()
    {
        // hide the simple tooltip if any
        if (GetComponent<TooltipTrigger>() != null)
        {
            // Hides the tooltip before the popup opens so it does not stay over it.
            GetComponent<TooltipTrigger>().DisableTooltip(null);
        }
        GameManager.Instance.Game.HUD.TopActionButtons.OnClick(ActionType);
    }


    /// <summary>
    /// Called when the player presses on the top action button.
    /// </summary>
    public void OnPress()
    {
        m_IsPressed = true;
        UpdateButtonState();
    }


    /// <summary>
    /// Called when the player releases on the top action button.
    /// </summary>
    public void OnRelease()
    {
        m_IsPressed = false;
        UpdateButtonState();
    }
}
