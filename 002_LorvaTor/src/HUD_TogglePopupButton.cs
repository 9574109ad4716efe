using LorvaTor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Class to handle logic for the simple toggle-on/toggle-off popup buttons.
/// </summary>
public class HUD_TogglePopupButton : MonoBehaviour
{
    //============================================================================================
    // FIELDS
    //============================================================================================
    [Header("Screen Type")]
    [SerializeField]
    private EScreen ScreenType;

    [Header("Indicators and Buttons")]
    [SerializeField]
    private GameObject SelectedStateObjects;
    [SerializeField]
    private Button OpenButton;

    /// <summary>
    /// Pressed and selected are tracked apart so releasing a press keeps a selected button
    /// highlighted.
    /// </summary>
    private bool m_IsPressed = false;
    private bool m_IsSelected = false;


    //============================================================================================
    // UNITY FUNCTIONS
    //============================================================================================
    private void Start()
    {
        // Paired with RemoveListener in OnDestroy so the listener is not left on the button after
        // this component is gone.
        OpenButton.onClick.AddListener(OnClick);
    }


    private void OnDestroy()
    {
        OpenButton.onClick.RemoveListener(OnClick);
    }


    //============================================================================================
    // PUBLIC FUNCTIONS
    //============================================================================================
    public EScreen GetScreenType()
    {
        return ScreenType;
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
        OpenButton.interactable = aActive;
    }


    /// <summary>
    /// If the button is in the selected state, or being pressed, it'll update the associated UI to reflect that state.
    /// </summary>
    private void UpdateButtonState()
    {
        // SelectedStateObjects is optional here; without it the state changes but nothing is
        // drawn.
        if (SelectedStateObjects != null)
        {
            SelectedStateObjects.SetActive(m_IsSelected || m_IsPressed);
        }
    }


    //============================================================================================
    // CALLBACK FUNCTIONS
    //============================================================================================
    /// <summary>
    /// Called when the player clicks on the top action button.
    /// </summary>
    public void OnClick()
    {
        // The player tray decides what opening this button's screen does.
        GameManager.Instance.Game.HUD.PlayerTray.OnClick(this);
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
