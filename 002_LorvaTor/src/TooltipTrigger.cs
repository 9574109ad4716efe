/*
 * Shows a tooltip panel for this object in one of two ways. In hover mode, the panel appears after
 * a hover or held touch lasting m_TooltipDelay seconds; in click mode (hasToClick set), it toggles
 * on click. In hover mode only one tooltip is open at a time through the static
 * CurrentlyEnabledTooltip, which is claimed as soon as the delayed show starts. EnableTooltip
 * starts the delay and places the shared board indicator, ShowTooltipAfterDelay reveals the panel
 * with the black overlay, and DisableTooltip undoes all of it. Click mode keeps its own static
 * record of the last opened panel instead.
 */
using LorvaTor;
using LorvaTor.InputModule;
using LorvaTor.ScreenModule;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//============================================================
// MECANISM
//============================================================
//------------------------------------------------------------
public class TooltipTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Header("Tooltip Objects")]
    [Tooltip("The tooltip panel that will be activated or deactivated when triggered.")]
    [SerializeField]
    public GameObject TooltipPanel;

    [Tooltip("Special case because planets and volcanos tooltips are not device separated ")]
    [SerializeField]
    public GameObject TooltipPanelPc;

    [Tooltip("The Indicator that will be activated or deactivated when triggered. Optional.")]
    [SerializeField]
    private GameObject m_TooltipIndicator = null;

    [Tooltip("The tooltip info icon that will be activated or deactivated when clicked.")]
    [SerializeField]
    private GameObject m_TooltipInfoIcon = null;

    /// <summary>
    /// In click mode every hover, touch and disable path returns without effect; only OnClick shows
    /// or hides the panel.
    /// </summary>
    [Tooltip("True : show panel on click, false : show panel on hover")]
    [SerializeField]
    private bool hasToClick;

    [Tooltip("True : place tooltip on the center of screen")]
    [SerializeField]
    private bool centerTooltip;

    [Tooltip("True : don't check if the black overlay is deactivated to show this tooltip")]
    [SerializeField]
    private bool bypassBlackOverlay;

    /// <summary>
    /// Any listed screen being shown blocks opening; an empty array blocks nothing.
    /// </summary>
    [Tooltip("If this screen is showing, tooltip cannot be visible")]
    [SerializeField]
    private EScreen[] m_ScreenExceptionArr = { EScreen.ViewPlayerCardsScreen };

    [Header("Delays")]
    [Tooltip("The delay in seconds before the tooltip appears after hovering, or pressing the trigger.")]
    [SerializeField]
    private float m_TooltipDelay = 0.5f;

    //============================================================
    // DELEGATES
    //============================================================
    public event Action<bool> OnTooltipActive = null;

    //============================================================
    // INTERNAL MEMBERS
    //============================================================
    //------------------------------------------------------------
    private bool HasTooltipEnabled
    {
        get
        {
            // True only once the delay has passed and the panel is shown for this trigger; during
            // the delay CurrentlyEnabledTooltip is already this trigger but the panel is still
            // hidden.
            return CurrentlyEnabledTooltip == this && TooltipPanel != null && TooltipPanel.activeInHierarchy;
        }
    }

    //------------------------------------------------------------
    private Coroutine m_ShowTooltipCoroutine = null;

    /// <summary>
    /// Disabled while the panel is shown and re-enabled by DisableTooltip.
    /// </summary>
    private Button m_ButtonUnderTooltip;

    private Material m_tileMaterialSave = null;

    //============================================================
    // INTERNAL MECANISM
    //============================================================
    //------------------------------------------------------------
    public static TooltipTrigger CurrentlyEnabledTooltip = null;
    //------------------------------------------------------------
    private void Start()
    {
        m_ButtonUnderTooltip = GetComponent<Button>();
        MonoSingleton<InputManager>.Instance.OnTouchUpTrigger += OnTouchUpTrigger;
        MonoSingleton<InputManager>.Instance.OnTouchDownTrigger += OnTouchDownTrigger;

        // Reparents the panel to the board's tooltip canvas and centers it there; from then on the
        // panel no longer moves with this object's hierarchy.
        if(centerTooltip)
        {
            TooltipPanel.transform.SetParent(MonoSingleton<GameManager>.Instance.Game.Board.MobileTooltipCanvas);
            TooltipPanel.transform.localPosition = Vector3.zero;
            TooltipPanel.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Shared by every click-mode trigger, so opening one trigger's panel closes the panel another
    /// trigger left open.
    /// </summary>
    private static GameObject m_lastTooltipPanel;
    private static GameObject m_lastTooltipInfoIcon;

    //------------------------------------------------------------
    private void OnDisable()
    {
        if (CurrentlyEnabledTooltip == this)
        {
            DisableTooltip();
        }
    }

    //------------------------------------------------------------
    private void OnDestroy()
    {
        if (MonoSingleton<InputManager>.IsInstantiated)
        {
            DisableTooltip();
            MonoSingleton<InputManager>.Instance.OnTouchUpTrigger -= OnTouchUpTrigger;
            MonoSingleton<InputManager>.Instance.OnTouchDownTrigger -= OnTouchDownTrigger;
        }
    }

    //------------------------------------------------------------
    private void OnTouchUpTrigger(InputData inputData)
    {
        // Releasing a touch before the delay has shown the panel cancels the pending tooltip; once
        // the panel is shown, it stays until the next touch down.
        if(!HasTooltipEnabled)
            DisableTooltip();
    }
    //------------------------------------------------------------
    private void OnTouchDownTrigger(InputData inputData)
    {
        // A touch down anywhere closes this trigger's shown tooltip; only a touch that hits this
        // object can open one.
        if (HasTooltipEnabled)
        {
            DisableTooltip();
        }
        else if (!hasToClick && inputData.TouchedGameObjects.Contains(gameObject) && CanOpenTooltip())
        {
            EnableTooltip();
        }
    }

    //------------------------------------------------------------
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!hasToClick && eventData.clickCount == 0 && CanOpenTooltip())
        {
            EnableTooltip();
        }
    }
    //------------------------------------------------------------
    public void OnPointerExit(PointerEventData eventData)
    {
        // Same rule as touch up: leaving before the panel shows cancels it, but leaving afterwards
        // does not close it.
        if (!HasTooltipEnabled)
            DisableTooltip();
    }


    //------------------------------------------------------------
    private void OnMouseEnter()
    {
    }

    private void TileOutline()
    {
        if (GetComponent<MeshRenderer>() == null)
            return;

        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        m_tileMaterialSave = new Material(meshRenderer.material);
        meshRenderer.material.SetColor("_Color1", Color.white);
        meshRenderer.material.SetColor("_Color2", Color.white);
        meshRenderer.materials[0].SetFloat("_Alpha", 1f);
    }

    //------------------------------------------------------------
    private void OnMouseExit()
    {
        // Unlike OnPointerExit, this closes even a tooltip that is already shown.
        DisableTooltip();
    }

    public void OnClick()
    {
        if (hasToClick)
        {
            // Closes the panel another click-mode trigger left open and restores that trigger's
            // info icon before toggling this one.
            if (m_lastTooltipPanel != null && m_lastTooltipPanel != TooltipPanel)
            {
                m_lastTooltipPanel.SetActive(false);
                m_lastTooltipInfoIcon.SetActive(true);
            }

            TooltipPanel.SetActive(!TooltipPanel.activeSelf);
            m_TooltipInfoIcon.SetActive(!m_TooltipInfoIcon.activeSelf);
            m_lastTooltipPanel = TooltipPanel;
            m_lastTooltipInfoIcon = m_TooltipInfoIcon;
        }
    }

    //============================================================
    // INTERNAL MECANISM
    //============================================================
    //------------------------------------------------------------
    private bool CanOpenTooltip()
    {
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;
        EStateMachine currentPhase = game.GameFlow.CurrentPhase;
        HUDScreen hud = game.HUD;

        // Every check must pass: no tooltip already claimed, no tutorial running, a HUD present,
        // the black overlay off unless bypassBlackOverlay is set, the Action or PlayerSetup phase,
        // and no exception screen shown.
        return CurrentlyEnabledTooltip == null &&
               !TM_TutorialManager.Instance.IsTutorialActive() &&
                hud != null &&
               (bypassBlackOverlay || !hud.IsOverlayEnabled()) &&
               (currentPhase == EStateMachine.Action || currentPhase == EStateMachine.PlayerSetup) &&
                !IsExceptionScreenShown();
    }

    //------------------------------------------------------------
    private void EnableTooltip()
    {
        // Starting the coroutine claims CurrentlyEnabledTooltip at once, because the coroutine
        // body runs up to its first yield inside StartCoroutine.
        m_ShowTooltipCoroutine = StartCoroutine(ShowTooltipAfterDelay());

        Transform tooltipIndicator = MonoSingleton<GameManager>.Instance.Game.Board.MobileTooltipIndicator;
        tooltipIndicator.gameObject.SetActive(true);

        // A UI trigger's position is treated as screen coordinates and converted with the main
        // camera; other triggers use their world position directly.
        Vector3 worldPos = transform is RectTransform ? Camera.main.ScreenToWorldPoint(transform.position) : transform.position;

        tooltipIndicator.transform.position = worldPos;

        if (m_TooltipIndicator != null)
        {
            m_TooltipIndicator.SetActive(true);
        }
    }

    //------------------------------------------------------------
    public void DisableTooltip(InputData inputData = null)
    {
        // Acts only for the claiming trigger in hover mode, and never while the tutorial is
        // active, so in those cases a shown tooltip stays open.
        if(CurrentlyEnabledTooltip == this && !hasToClick && !TM_TutorialManager.Instance.IsTutorialActive())
        {
            HUD_GlobalParameterBar parameterBar = GetComponentInParent<HUD_GlobalParameterBar>();
            if(parameterBar)
            {
                parameterBar.TooltipUiIndicator(false);
            }

            // Checked before CurrentlyEnabledTooltip is cleared below, since HasTooltipEnabled
            // depends on it; the overlay is hidden only if the panel had been shown.
            if (HasTooltipEnabled)
            {
                MonoSingleton<GameManager>.Instance.Game.HUD.ShowBlackOverlay(false);
            }

            if (m_TooltipIndicator != null)
            {
                m_TooltipIndicator.SetActive(false);
            }

            if(m_ButtonUnderTooltip != null)
            {
                m_ButtonUnderTooltip.enabled = true;
            }

            MonoSingleton<GameManager>.Instance.Game.Board.MobileTooltipIndicator.gameObject.SetActive(false);

            CurrentlyEnabledTooltip = null;

            // A running coroutine means the panel was never shown, so stopping it is enough;
            // otherwise an active panel is hidden.
            if (m_ShowTooltipCoroutine != null)
            {
                StopCoroutine(m_ShowTooltipCoroutine);
                m_ShowTooltipCoroutine = null;
            }
            else if(TooltipPanel != null && TooltipPanel.activeInHierarchy)
            {
                UpdateTooltipAndSelection(false);
            }
        }
    }

    /// <summary>
    /// Returns true at the first listed screen that the ScreenManager reports as shown.
    /// </summary>
    private Boolean IsExceptionScreenShown()
    {
        foreach (var exceptionScreen in m_ScreenExceptionArr)
        {
            if (MonoSingleton<ScreenManager>.Instance.IsScreenShown(exceptionScreen))
            {
                return true;
            }
        }

        return false;
    }

 
    //------------------------------------------------------------
    private IEnumerator ShowTooltipAfterDelay()
    {

        // Claimed before waiting, so no other trigger can open a tooltip during the delay.
        CurrentlyEnabledTooltip = this;

        yield return new WaitForSeconds(m_TooltipDelay);

        if (GetComponentInParent<HUD_GlobalParameterBar>())
        {
            GetComponentInParent<HUD_GlobalParameterBar>().TooltipUiIndicator(true);
        }

        if (m_ButtonUnderTooltip != null)
        {
            m_ButtonUnderTooltip.enabled = false;
        }

        MonoSingleton<GameManager>.Instance.Game.HUD.ShowBlackOverlay(true, new List<EHudScreenElements>());
        
        UpdateTooltipAndSelection(true);

        // Clearing the handle marks the panel as shown, which DisableTooltip relies on to hide the
        // panel instead of stopping the coroutine.
        m_ShowTooltipCoroutine = null;
    }

    //------------------------------------------------------------
    private void UpdateTooltipAndSelection(bool aIsSelected)
    {
        TooltipPanel.SetActive(aIsSelected);

        if (m_TooltipIndicator != null)
        {
            m_TooltipIndicator.SetActive(aIsSelected);
        }

        if(OnTooltipActive != null)
        {
            // Reports activeInHierarchy, which can be false even after SetActive(true) if a parent
            // is inactive.
            OnTooltipActive(TooltipPanel.activeInHierarchy);
        }
        
        if(aIsSelected)
        {
            LorvaTor.Audio.AudioInterface.PlaySound("SFX_MOUSEOVER_TOOLTIP");
        }
    }

    public void ResetMaterialSaved()
    {
        m_tileMaterialSave = null;
    }
}
