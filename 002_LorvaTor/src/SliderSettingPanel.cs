/*
 * Binds a UI slider to a float setting that is looked up through OnChangeEvent. OnEnable loads the
 * stored value into the slider and remembers it. Every move raises OnChangeEvent with the stored
 * and new values. Releasing raises OnChangeWhenReleasedEvent only if the value differs from the
 * one remembered.
 */
using LorvaTor;
using LorvaTor.Events;
using UnityEngine;

public class SliderSettingPanel : MonoBehaviour
{
    #region private serializable fields
    [Tooltip("The slider we are listening to.")]
    [SerializeField] private UnityEngine.UI.Slider m_Slider;
    #endregion

    #region private fields
    /// <summary>
    /// Baseline for OnPointerUp; set on enable and again after each release that raised the
    /// released event.
    /// </summary>
    private float m_OriginalSliderValue;
    #endregion

    #region public fields
    [Header("Events")]
    [Tooltip("Event is continously raised while the slider is moved.")]
    [SerializeField] private GameEvent OnChangeEvent;
    [Tooltip("Event is raised when the slider has been released, if the slider has been moved.")]
    [SerializeField] private GameEvent OnChangeWhenReleasedEvent;
    #endregion


    #region MonoBehaviour methods
    private void OnEnable()
    {
        // OnChangeEvent also serves as the key for looking up the stored value.
        m_Slider.value = ApplicationManager.Instance.GetFloatSettingValueByEvent(OnChangeEvent);
        m_OriginalSliderValue = m_Slider.value;
    }
    #endregion
    #region Public methods
    public void OnValueChanged(float aNewSoundValue)
    {
        var args = ScriptableObject.CreateInstance<SliderSettingsChangedArgs>();
        // The old value is whatever the setting holds at this moment, read again on every move.
        args.OldValue = ApplicationManager.Instance.GetFloatSettingValueByEvent(OnChangeEvent);
        args.NewValue = aNewSoundValue;

        if(OnChangeEvent != null)
        {
            OnChangeEvent.Raise(OnChangeEvent, args);
        }
    }

    public void OnPointerUp()
    {
        // Exact float comparison, so releasing without moving raises nothing.
        if(m_OriginalSliderValue == m_Slider.value)
        {
            return;
        }
        if(OnChangeEvent == null)
        {
            return;
        }

        
        var args = ScriptableObject.CreateInstance<SliderSettingsChangedArgs>();
        args.OldValue = ApplicationManager.Instance.GetFloatSettingValueByEvent(OnChangeEvent);
        args.NewValue = m_Slider.value;
        // Updating the baseline means a second release at the same value raises nothing.
        m_OriginalSliderValue = m_Slider.value;

        OnChangeWhenReleasedEvent.Raise(OnChangeWhenReleasedEvent, args);
    }
    #endregion
}
