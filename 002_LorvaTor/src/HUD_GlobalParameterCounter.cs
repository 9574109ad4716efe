/*
 * Displays an integer counter. SetCounter stores the value and starts a coroutine that shows a
 * change indicator, optionally waits, writes the text, optionally waits, then hides the indicator.
 * Subclasses can change the displayed text and hook code before and after each update. Separate
 * methods turn a gain highlight and a missing-requirement highlight on or off.
 */
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class HUD_GlobalParameterCounter : MonoBehaviour
{
    [SerializeField]
    [Header("Text")]
    private TextMeshProUGUI CounterText;

    [SerializeField]
    [Header("Change of Value Indicator")]
    private GameObject ChangeOfValueIndicator;

    [SerializeField]
    [Header("Delays")]
    private float PreCounterTextChangeDelay;
    [SerializeField]
    private float PostCounterTextChangeDelay = 2f;

    [SerializeField]
    [Header("FX")]
    private ParticleSystem FXAnimation;
    [SerializeField]
    [Header("Highlights")]
    private Image GainHighlight;
    [SerializeField]
    private Image MissingRequirementHighlight;
    /// <summary>
    /// Set right away by SetCounter, while the text only follows after the pre-change delay.
    /// </summary>
    public int m_CounterValue { get; private set; }

    /// <summary>
    /// Read when the coroutine writes the text, so the text shows the latest stored value even if
    /// SetCounter was called again during the wait.
    /// </summary>
    protected virtual string GetCounterText()
    {
        return m_CounterValue.ToString();
    }

    protected virtual void PreUpdateCounterText() { }
    protected virtual void PostUpdateCounterText() { }

    public void TriggerFXAnimation()
    {
        FXAnimation.Play();
    }
    public void SetCounter(int aValue, bool aWithDelays)
    {
        m_CounterValue = aValue;
        StartCoroutine(UpdateCounterText(aWithDelays));
    }
    /// <summary>
    /// Shortcut that always uses the delays.
    /// </summary>
    public void SetCounter(int aValue)
    {
        SetCounter(aValue, true);
    }
    private IEnumerator UpdateCounterText(bool aWithDelays)
    {
        PreUpdateCounterText();

        ChangeOfValueIndicator.SetActive(true);
        
        // A negative delay, or aWithDelays set to false, skips the wait completely.
        if (aWithDelays && PreCounterTextChangeDelay >= 0)
        { 
            yield return new WaitForSeconds(PreCounterTextChangeDelay);
        }

        CounterText.text = GetCounterText();

        if (aWithDelays && PostCounterTextChangeDelay >= 0)
        {
            yield return new WaitForSeconds(PostCounterTextChangeDelay);
        }

        // Runs after the post-change delay, so the indicator stays visible for that long after the
        // text changes.
        ChangeOfValueIndicator.SetActive(false);
        PostUpdateCounterText();
    }
    public void ShowHighlight(bool aHighlight)
    {
        GainHighlight.enabled = aHighlight;
    }

    public void ShowMissingRequirementHighlight(bool aHighlight)
    {
        MissingRequirementHighlight.enabled = aHighlight;
    }
}
