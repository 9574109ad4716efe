/*
 * Keeps a toggle animator in step with a boolean setting tied to a GameEvent. OnEnable shows the
 * stored value, inverted when m_DoInvertFlagValue is set. OnToggleChanged raises the event with
 * the old and new values and then flips the animator.
 */
using LorvaTor;
using LorvaTor.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class ToggleSettingPanel : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Check this if the toggle should display the opposite flag value.")]
    private bool m_DoInvertFlagValue;
    [SerializeField]
    private Animator m_ToggleAnimator;
    [SerializeField]
    private GameEvent OnChangeEvent;

    void OnEnable()
    {
        if (m_ToggleAnimator != null)
        {
            SetToggleAnimatorActive(m_ToggleAnimator, m_DoInvertFlagValue ^ MonoSingleton<ApplicationManager>.Instance.GetBoolSettingValueByEvent(OnChangeEvent));
        }
    }

    private void SetToggleAnimatorActive(Animator aAnimator, bool aIsActive)
    {
        aAnimator.SetBool("IsActive", aIsActive);
    }

    /// <summary>
    /// Invoked from onclick events from toggle animators
    /// </summary>
    /// <param name="aAnimator">This animator is the one that has the active bool information</param>
    public void OnToggleChanged(Animator aAnimator)
    {
        var isActive = aAnimator.GetBool("IsActive");
        var soundSettingsArgs = ScriptableObject.CreateInstance<ToggleSettingsChangedArgs>();

        soundSettingsArgs.OldValue = MonoSingleton<ApplicationManager>.Instance.GetBoolSettingValueByEvent(OnChangeEvent);
        // The displayed state is inverted back to the stored value. With inversion on and the
        // animator showing active (stored false), a click yields NewValue true ^ false = true, and
        // the animator becomes inactive.
        soundSettingsArgs.NewValue = m_DoInvertFlagValue ^ (!isActive);

        OnChangeEvent.Raise(OnChangeEvent, soundSettingsArgs);

        SetToggleAnimatorActive(aAnimator, !isActive);
    }
}
