/*
 * Shows a toggle on the HUD while certain screens are open. Pressing it hides the screen that
 * raised it, so the player can look at the game state, and pressing it again brings the screens
 * back. It listens to ScreenManager show and hide events. The toggle appears when a screen from
 * the first list opens, and it records that screen as its owner. It can only be pressed while
 * every other active screen is in the permitted list. It hides again when its owner screen closes,
 * unless the view is on.
 */
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class HUD_CheckGameStateToggle : MonoBehaviour
{
    [SerializeField]
    [Header("Check Game State")]
    private Toggle m_CheckGameStateToggle;
    [SerializeField]
    private TextMeshProUGUI m_CheckGameStateText;
    [SerializeField]
    [Tooltip("Screens that the \"Check Game State Toggle\" will be active and be interactable for.")]
    private List<EScreen> m_CheckGameStateScreens;
    [SerializeField]
    [Tooltip("Additional Screens that the \"Check Game State Toggle\" will be interactable for. If screens are shown that are not present in this list or " +
        "\"Check Game State Screens\", the toggle will be non interactable.")]
    private List<EScreen> m_CheckGameStatePermittedScreens;
    /// <summary>
    /// The screen that made the toggle appear. EScreen.Count means there is none, as set in Awake.
    /// </summary>
    private EScreen m_CheckGameStateToggleScreen;
    /// <summary>
    /// The HUD functionalities state saved when the view is turned on, so it can be restored when
    /// the view is turned off.
    /// </summary>
    private bool m_FunctionalitiesEnabledBeforeCheckGameState = false;

    public void Awake()
    {
        m_CheckGameStateToggleScreen = EScreen.Count;

        AttachListeners();

        RefreshCheckGameStateText();

        // The toggle starts hidden and only appears once a listed screen is shown.
        SetCheckGameStateToggleActive(false);
    }

    public void OnDestroy()
    {
        DetachListeners();
    }

    private void AttachListeners()
    {
        ScreenManager.Instance.OnScreenShown += OnScreenShown;
        ScreenManager.Instance.OnScreenHidden += OnScreenHidden;
    }

    private void DetachListeners()
    {
        // Unsubscribes only while a ScreenManager still exists.
        if (ScreenManager.IsInstantiated)
        {
            ScreenManager.Instance.OnScreenShown -= OnScreenShown;
            ScreenManager.Instance.OnScreenHidden -= OnScreenHidden;
        }
    }

    private void OnScreenShown(EScreen aScreen, string aNavAction)
    {
        // Only the first listed screen shown while the toggle is hidden becomes the owner. Later
        // listed screens don't replace it.
        if (!IsCheckGameStateToggleActive())
        {
            if (m_CheckGameStateScreens.Contains(aScreen))
            {
                SetCheckGameStateToggleActive(true);
                m_CheckGameStateToggleScreen = aScreen;
            }
        }

        // Runs on every shown screen, so opening a screen that is not permitted disables the
        // toggle.
        if (IsCheckGameStateToggleActive())
        {
            UpdateCheckGameStateInteractability();
        }
    }

    private void OnScreenHidden(EScreen aScreen)
    {
        if (!IsCheckGameStateToggleActive())
        {
            return;
        }

        // The hidden screen is left out of the check, so it can't block interactability even if it
        // is still reported as active.
        UpdateCheckGameStateInteractability(aScreen);

        // While the view is on, the toggle stays visible even though OnCheckGameStatePressed hid
        // its owner screen.
        if (IsCheckGameStateActive())
        {
            return;
        }

        // Only the owner screen closing hides the toggle.
        if (m_CheckGameStateToggleScreen != aScreen)
        {
            return;
        }

        SetCheckGameStateToggleActive(false);
    }
    
    private void SetCheckGameStateToggleActive(bool aActive)
    {
        m_CheckGameStateToggle.gameObject.SetActive(aActive);
    }

    public bool IsCheckGameStateToggleActive()
    {
        return m_CheckGameStateToggle.gameObject.active;
    }

    private void SetCheckGameStateToggleInteractable(bool aInteractable)
    {
        m_CheckGameStateToggle.interactable = aInteractable;
    }
    
    public bool IsCheckGameStateActive()
    {
        return m_CheckGameStateToggle.isOn;
    }

    /// <summary>
    /// The owner screen and aRemovedScreen are skipped. For example, with permitted = {Options},
    /// owner Shop, and active screens Shop and Options, the toggle is interactable. Adding an
    /// active Inventory screen makes it non-interactable.
    /// </summary>
    private void UpdateCheckGameStateInteractability(EScreen aRemovedScreen = EScreen.Count)
    {
        bool aInteractable = true;
        List<BaseScreen> activeScreens = ScreenManager.Instance.GetActiveScreens();
        foreach (BaseScreen aScreen in activeScreens)
        {
            if (aScreen.ScreenEnumValue == m_CheckGameStateToggleScreen
                || aScreen.ScreenEnumValue == aRemovedScreen)
            {
                continue;
            }

            if (!m_CheckGameStatePermittedScreens.Contains(aScreen.ScreenEnumValue))
            {
                aInteractable = false;
                break;
            }
        }

        SetCheckGameStateToggleInteractable(aInteractable);
    }

    private void RefreshCheckGameStateText()
    {
        string textID = IsCheckGameStateActive() ? "Menus/CheckGameStateExit_Title" : "Menus/CheckGameState_Title";
        m_CheckGameStateText.text = LocalizationInterface.GetLocalizedText(textID);
    }

    public void OnCheckGameStatePressed(bool aValue)
    {
        HUDScreen hud = GameManager.Instance.Game.HUD;
        HUDScreenManager hudScreenManager = hud.HUDScreenManager;
        HUD_Callout hudCallout = hud.Callout;

        if (aValue)
        {
            // The previous state is saved before EnableFunctionalities overwrites it.
            m_FunctionalitiesEnabledBeforeCheckGameState = hud.HasFunctionalitiesEnabled;

            hud.EnableFunctionalities(true, false);
            hudScreenManager.HideScreen(m_CheckGameStateToggleScreen, true);

            // The callout on screen is hidden first, so the board-view message shows at once and is
            // the one that turning the view off hides.
            hudCallout.Hide();
            hudCallout.Show(LocalizationInterface.GetLocalizedText("GameMessage/CheckGameStateActive"), false);
        }
        else
        {
            // Restores the functionalities that were enabled before the view was turned on.
            hud.EnableFunctionalities(m_FunctionalitiesEnabledBeforeCheckGameState, false);
            hudScreenManager.ShowLastScreen();

            hudCallout.Hide();
        }

        // The label follows isOn, switching between the enter and exit titles.
        RefreshCheckGameStateText();
    }
}
