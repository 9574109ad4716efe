/*
 * Drives the end-turn button. SetButtonText picks its label from the number of actions left and
 * stores that count. OnEndTurnSelected either ends the turn at once or first asks for
 * confirmation. EndTurn raises the end-turn event for the current player and plays a pass or
 * end-turn sound. Update copies a pulsating flag into the label's animator.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using System.Collections.Generic;
using LorvaTor.Audio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;


public class HUD_EndTurnPanel : MonoBehaviour
{
    public TextMeshProUGUI Text;
    /// <summary>
    /// Shown whenever this panel is hidden and hidden whenever it is shown, so the two trade
    /// places.
    /// </summary>
    [SerializeField]
    private GameObject SpacerButton;
    
    [Header("Animations")]
    [SerializeField]
    private Animator EndTurnTextAnimator;

    /// <summary>
    /// Last value given to SetButtonText. It decides whether a confirmation is needed and which
    /// sound and message are used.
    /// </summary>
    private int m_RemainingActions;
    private bool m_EndTurnButtonIsPulsating;
    /// <summary>
    /// Blocks repeated presses until the turn ends or the player answers No.
    /// </summary>
    private bool m_IsEndTurnSelected = false;

    /// <summary>
    /// Indexed by actions left: 0 gives end turn, 1 skip, 2 pass. Solo games always use index 2.
    /// </summary>
    private readonly List<string> m_ActionButtonTextIDs = new List<string>() { "Board/tab_endturn", "Board/tab_skip", "Board/tab_pass" };

    #region Init
    public void Initialize()
    {
        HideEndTurnButton();
    }
    #endregion

    #region MonoBehavior
    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    public void Update()
    {
        // Writes the animator parameter only when it differs from the flag, instead of setting it
        // every frame.
        if (EndTurnTextAnimator.GetBool("IsPulsating") != m_EndTurnButtonIsPulsating)
        {
            EndTurnTextAnimator.SetBool("IsPulsating", m_EndTurnButtonIsPulsating);
        }
    }
    #endregion

    #region Buttons
    public void OnEndTurnSelected()
    {
        if (m_IsEndTurnSelected)
        {
            return;
        }
        m_IsEndTurnSelected = true;

        TriggerEndTurnTextAnimation(false);
        // Ends the turn without asking during the FinalPlantConversion phase or when no actions
        // are left; otherwise the player must confirm.
        if (GameManager.Instance.Game.GameFlow.CurrentPhase == EStateMachine.FinalPlantConversion || m_RemainingActions <= 0)
        {
            EndTurn();
        }
        else
        {
            GenericPopupInfo popupInfo = new GenericPopupInfo()
            {
                // YES button callback
                YesButtonCallback = new System.Action(EndTurn),
                // NO button callback
                NoButtonCallback = new System.Action(delegate { m_IsEndTurnSelected = false; })
            };
            string title = LocalizationInterface.GetLocalizedText("Menus/Confirm");
            AudioInterface.PlaySound("SFX_POPUP_OPEN");
            string message;
            // When no actions have been spent, the pass message is shown through GenericPopup;
            // otherwise the end-turn message goes through TM_GenericPopup.ShowOptionnal.
            if (m_RemainingActions == GameManager.Instance.DataSet.MaxNbActionPerTurn)
            {
                message = LocalizationInterface.GetLocalizedText("GameMessage/Pass");
                GenericPopup.Show(EGenericPopupPreset.YesNo, title, message, popupInfo);
            }
            else
            {
                message = LocalizationInterface.GetLocalizedText("GameMessage/EndTurn");
                TM_GenericPopup.ShowOptionnal(EGenericPopupPreset.YesNo, title, message, popupInfo);
            }
        }
    }
    private void EndTurn()
    {
        // Clears the guard so the button works again on the next turn.
        m_IsEndTurnSelected = false;
        string aSFX = string.Empty;
        // Spending no actions counts as a pass and gets its own sound.
        if (m_RemainingActions == GameManager.Instance.DataSet.MaxNbActionPerTurn)
        {
            aSFX = "SFX_INGAME_PASS";
        }
        else
        {
            aSFX = "SFX_INGAME_ENDTURN";
        }
        EndTurnArgs endTurnArgs = new EndTurnArgs()
        {
            Player = GameManager.Instance.Game.GameInfo.CurrentPlayer
        };
        TM_Player.RaiseEndTurn(this, endTurnArgs);
        AudioInterface.PlaySound(aSFX);
    }
    #endregion

    #region Management
    public void ShowEndTurnButton()
    {
        gameObject.SetActive(true);
        SpacerButton.SetActive(false);
    }
    public void HideEndTurnButton()
    {
        gameObject.SetActive(false);
        SpacerButton.SetActive(true);
    }
    public void SetButtonText(int aCurrentPlayerActionsLeft)
    {
        // Counts of 3 or more leave the label unchanged and log a warning, but the count is still
        // stored below.
        if (aCurrentPlayerActionsLeft < m_ActionButtonTextIDs.Count)
        {
            if (GameManager.Instance.Game.GameInfo.IsSoloModeGame())
            {
                Text.text = LocalizationInterface.GetLocalizedText(m_ActionButtonTextIDs[2]);
            }
            else
            {
                Text.text = LocalizationInterface.GetLocalizedText(m_ActionButtonTextIDs[aCurrentPlayerActionsLeft]);
                // Pulsing starts only in non-solo games with zero actions left; it stops when
                // OnEndTurnSelected passes false.
                if (aCurrentPlayerActionsLeft == 0)
                {
                    TriggerEndTurnTextAnimation(true);
                }
            }
        }
        else
        {
            Debug.LogWarning("Number of player actions left is not standard: " + aCurrentPlayerActionsLeft);
        }

        SetRemainingActions(aCurrentPlayerActionsLeft);
    }
    private void SetRemainingActions(int aCurrentPlayerActionsLeft)
    {
        m_RemainingActions = aCurrentPlayerActionsLeft;
    }
    public void TriggerEndTurnTextAnimation(bool aAnimate)
    {
        m_EndTurnButtonIsPulsating = aAnimate;
    }
    #endregion
}
