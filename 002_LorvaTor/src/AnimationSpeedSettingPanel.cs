/*
 * Shows exactly one panel from a serialized list and steps through the list in a ring on previous
 * and next clicks; each panel carries an animation speed factor. Start selects the panel whose
 * factor matches the configured setting. Every click moves the index, refreshes which panel is
 * active, and then raises SettingsAnimationSpeedFactorChangedEvent. The event carries the
 * configured factor as the old value and the newly shown panel's factor as the new value. The
 * class never writes the configuration itself; it only reports the change through the event.
 */
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.Events;
using LorvaTor.Localization;
using System;
using System.Collections.Generic;
using UnityEngine;
using LorvaTor.Variables;
using UnityEngine.UI;

public class AnimationSpeedSettingPanel : MonoBehaviour
{
    #region private fields

    /// <summary>
    /// Null when the list is missing or empty; otherwise it relies on
    /// ChangeAnimationSpeedPanelIndex having kept m_CurrentAnimSpeedPanelIndex in range.
    /// </summary>
    private HUD_AnimationSpeedPanel m_CurrentAnimationSpeedPanel
    {
        get
        {
            if (m_AnimationSpeedPanelList == null || m_AnimationSpeedPanelList.Count <= 0)
            {
                return null;
            }
            return m_AnimationSpeedPanelList[m_CurrentAnimSpeedPanelIndex];
        }
    }

    private int m_CurrentAnimSpeedPanelIndex;

    #endregion

    #region public fields

    [Header("Events")]
    public UnitySenderArgsEvent SettingsAnimationSpeedFactorChangedEvent;

    #endregion

    #region private serializable fields

    /// <summary>
    /// Order matters: the index steps through this list in sequence and wraps at both ends.
    /// </summary>
    [Space, SerializeField] private List<HUD_AnimationSpeedPanel> m_AnimationSpeedPanelList;

    #endregion

    #region MonoBehaviour methods

    private void Start()
    {
        var panel = m_AnimationSpeedPanelList.Find((HUD_AnimationSpeedPanel p) => p.AnimationSpeedFactor == ApplicationManager.Instance.Configuration.Settings.AnimationSpeedFactor);
        
        m_CurrentAnimSpeedPanelIndex = m_AnimationSpeedPanelList.IndexOf(panel);

        // A zero step normalizes the index found above. If no panel matched, IndexOf gives -1,
        // which wraps to the last panel; with 3 panels, -1 becomes 2.
        ChangeAnimationSpeedPanelIndex(0);
        RefreshPanelDisplay();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Math.Sign reduces any direction to a single step of -1, 0 or +1, so larger arguments never
    /// skip panels.
    /// </summary>
    private void ChangeAnimationSpeedPanelIndex(int aDirection)
    {
        if (m_AnimationSpeedPanelList == null || m_AnimationSpeedPanelList.Count <= 0)
        {
            return;
        }

        int newIndex = (m_CurrentAnimSpeedPanelIndex + Math.Sign(aDirection)) % m_AnimationSpeedPanelList.Count;
        // The C# remainder keeps the sign of the dividend, so stepping back from 0 gives -1, and
        // adding Count brings it into range. With 3 panels, (0 - 1) % 3 = -1, then (-1 + 3) % 3 =
        // 2; stepping forward from 2 gives 3 % 3 = 0.
        while (newIndex < 0)
        {
            newIndex = (newIndex + m_AnimationSpeedPanelList.Count) % m_AnimationSpeedPanelList.Count;
        }
        m_CurrentAnimSpeedPanelIndex = newIndex;
    }

    private void RefreshPanelDisplay()
    {
        for (int i = 0; i < m_AnimationSpeedPanelList.Count; ++i)
        {
            HUD_AnimationSpeedPanel animationSpeedPanel = m_AnimationSpeedPanelList[i];
            // Only the selected panel stays active; all others are hidden.
            animationSpeedPanel.gameObject.SetActive(i == m_CurrentAnimSpeedPanelIndex);
        }
    }

    private void UpdateSetting(FloatVariable aNewValue)
    {
        // The old value comes from the panel matching the factor currently stored in the
        // configuration, not from the panel shown before the click.
        var panel = m_AnimationSpeedPanelList.Find((HUD_AnimationSpeedPanel p) => p.AnimationSpeedFactor == ApplicationManager.Instance.Configuration.Settings.AnimationSpeedFactor);

        var args = ScriptableObject.CreateInstance<AnimationSpeedSettingsChangedArgs>();
        args.OldValue = panel.AnimationSpeedFactor;
        args.NewValue = aNewValue;

        // Nothing is raised when no event object is assigned.
        if (SettingsAnimationSpeedFactorChangedEvent != null)
        {
            SettingsAnimationSpeedFactorChangedEvent.Invoke(this, args);
        }
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Order matters: the index moves first, so the factor sent is the one of the panel just made
    /// visible.
    /// </summary>
    public void OnAnimationSpeedPreviousClick()
    {
        ChangeAnimationSpeedPanelIndex(-1);
        RefreshPanelDisplay();
        UpdateSetting(m_CurrentAnimationSpeedPanel.AnimationSpeedFactor);
    }

    public void OnAnimationSpeedNextClick()
    {
        ChangeAnimationSpeedPanelIndex(1);
        RefreshPanelDisplay();
        UpdateSetting(m_CurrentAnimationSpeedPanel.AnimationSpeedFactor);
    }

    #endregion
}
