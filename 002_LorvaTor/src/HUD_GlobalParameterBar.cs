/*
 * Animates a global-parameter slider and a column of numbered markers that follow its value.
 * SetLevel builds a DOTween sequence that opens the bar marker, waits, moves the slider, waits,
 * closes the marker, waits again and finishes with OnSetLevelFinish. OnValueChanged recomputes
 * which marker is active from the slider position. ShowGainHighlight previews a gain on a second
 * slider and on the markers. m_SliderValueChangeTween is the one running sequence, and it is
 * killed before a new one starts and on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;



public class HUD_GlobalParameterBar : MonoBehaviour
{
    [SerializeField]
    [Header("Slider")]
    private Slider GlobalParameterSlider;

    [SerializeField]
    [Header("Highlight Slider")]
    private Slider GainHighlightSlider;
    [SerializeField]
    private GameObject MissingRequirementBar;

    [Header("Numbers")]
    [SerializeField]
    private GameObject NumbersContainer;
    [SerializeField]
    private GameObject CurrentNumbersContainer;

    [Header("Max Value Indicator")]
    [SerializeField]
    private GameObject MaxValueIndicator;

    [Header("Max or Change of Value Indicator")]
    [SerializeField]
    private GameObject MaxOrChangeOfValueIndicator;

    [Header("Frame")]
    [SerializeField]
    private Image FrameImage;
    [SerializeField]
    private Color FrameIncompleteColor;
    [SerializeField]
    private Color FrameCompleteColor;

    [SerializeField]
    [Header("Animations")]
    private Animator m_BarMarkerAnimator;

    private Sequence m_SliderValueChangeTween;

    /// <summary>
    /// Slider units per level. ShowGainHighlight multiplies by it, and it converts value ranges
    /// into marker steps.
    /// </summary>
    private int m_StepMultiplier;
    private int m_SliderStepCount;
    /// <summary>
    /// Markers are ordered so that the last index is the lowest value and index 0 the highest,
    /// matching the 1 - normalizedValue formula below.
    /// </summary>
    private HUD_GlobalParameterBarNumber[] m_BarNumbers;
    private int m_CurrentActiveBarNumberIndex;
    /// <summary>
    /// Parallel to m_BarNumbers and read with the same indices.
    /// </summary>
    private HUD_GlobalParameterBarNumber[] m_CurrentNumbers;

    [Tooltip("Defines in seconds how long it will take for the bar to move one slider unit")]
    [SerializeField]
    private ScaledFloat AnimationTimePerValueChangeTic = new ScaledFloat(1f, ApplicationManager.FeedbackDurationScaler);
    [Tooltip("Defines in seconds how long before the bar starts moving. The bar marker open animation and indicator are activated before this delay.")]
    [SerializeField]
    private ScaledFloat AnimationPreDelay = new ScaledFloat(0.25f, ApplicationManager.FeedbackDurationScaler);
    [Tooltip("Defines in seconds how long we should wait after the bar animation is done. The bar marker close animation is deactivated before this delay, but the indicator is kept on.")]
    [SerializeField]
    private ScaledFloat AnimationPostDelay = new ScaledFloat(0f, ApplicationManager.FeedbackDurationScaler);
    [Tooltip("Defines in seconds how long we should keep the indicator on, after the Animation Post Delay. The indicator is deactivated after this delay, and any callbacks are called.")]
    [SerializeField]
    private ScaledFloat IndicatorSustainDelay = new ScaledFloat(0.25f, ApplicationManager.FeedbackDurationScaler);

    public void OnDestroy()
    {
        // Killing the sequence stops its callbacks from running on this destroyed object.
        if (m_SliderValueChangeTween != null)
        {
            m_SliderValueChangeTween.Kill();
            m_SliderValueChangeTween = null;
        }
    }

    #region Initialization
    public void Initialize(float aMinValue, float aMaxValue, int aMultiplier)
    {
        m_StepMultiplier = aMultiplier;
        // Compute the number of steps based on the max and min values and the multiplier.
        m_SliderStepCount = (Mathf.RoundToInt((GlobalParameterSlider.maxValue - GlobalParameterSlider.minValue) / m_StepMultiplier) + 1);
        m_BarNumbers = NumbersContainer.GetComponentsInChildren<HUD_GlobalParameterBarNumber>();
        SetStateForAllBarNumbers(m_BarNumbers, EGlobalParameterNumberState.Initial);
        m_CurrentNumbers = CurrentNumbersContainer.GetComponentsInChildren<HUD_GlobalParameterBarNumber>();
        SetStateForAllBarNumbers(m_CurrentNumbers, EGlobalParameterNumberState.Initial);
        GlobalParameterSlider.value = aMinValue;
        GainHighlightSlider.value = aMinValue;
        GainHighlightSlider.gameObject.SetActive(false);
        // The lowest marker starts as the active one.
        m_CurrentActiveBarNumberIndex = m_BarNumbers.Length - 1;
    }
    #endregion



    #region Level
    public void IncreaseLevel(int aIncrease, bool aAnimate = true)
    {
        // aIncrease is added to the raw slider value, in slider units and without
        // m_StepMultiplier. Example: value 4 plus 2 calls SetLevel(6).
        SetLevel((int)(aIncrease + GlobalParameterSlider.value), aAnimate);
    }

    public void ShowGainHighlight(bool aHighlight, int aLevel)
    {
        GainHighlightSlider.gameObject.SetActive(aHighlight);
        // Example: multiplier 2, slider at 4, aLevel 3: the highlight goes to 4 + 3 * 2 = 10, six
        // units above the value, which is 6 / 2 = 3 markers up from the active index.
        GainHighlightSlider.value = (aLevel * m_StepMultiplier) + GlobalParameterSlider.value;

        // Get the current active bar number.
        int aCurrentActiveBarNumberIndex = m_CurrentActiveBarNumberIndex - (int)Math.Abs((Math.Abs(GainHighlightSlider.value) - Math.Abs(GlobalParameterSlider.value)) / m_StepMultiplier);

        // Change the bar numbers. If we highlight, we set the "complete" state. If we don't highlight, we reapply the back to their initial state (meaning complete, incomplete or active depending on the current level).
        EGlobalParameterNumberState aBarNumbersState = aHighlight? EGlobalParameterNumberState.Complete: EGlobalParameterNumberState.Initial;
        EGlobalParameterNumberState aCurrentActiveBarNumberState = aHighlight ? EGlobalParameterNumberState.Active : EGlobalParameterNumberState.Initial;
        EGlobalParameterNumberState aInitialActiveBarNumberState = aHighlight ? EGlobalParameterNumberState.Initial : EGlobalParameterNumberState.Active;
        // Sets every marker from the previewed index up to, but not including, the current active
        // index; the two indices are handled on the next lines.
        for (int i = aCurrentActiveBarNumberIndex; i < m_CurrentActiveBarNumberIndex; i++)
        {
            m_BarNumbers[i].SetState(aBarNumbersState);
        }
        m_CurrentNumbers[aCurrentActiveBarNumberIndex].SetState(aCurrentActiveBarNumberState);
        m_CurrentNumbers[m_CurrentActiveBarNumberIndex].SetState(aInitialActiveBarNumberState);
    }
    public void ShowMissingParamHighlight(bool aHighlight)
    {
        MissingRequirementBar.SetActive(aHighlight);
    }
    public void SetLevel(int aLevel, bool aAnimate = false)
    {
        // On the first move away from the minimum, every marker is set to Incomplete before the
        // animation starts.
        if (Mathf.Approximately(GlobalParameterSlider.value, GlobalParameterSlider.minValue) && !Mathf.Approximately(aLevel, GlobalParameterSlider.value))
        {
            SetStateForAllBarNumbers(m_BarNumbers, EGlobalParameterNumberState.Incomplete);
        }
        MaxOrChangeOfValueIndicator.SetActive(true);
        if (m_SliderValueChangeTween != null)
        {
            m_SliderValueChangeTween.Kill();
        }
        // Can be negative when the level drops; only its absolute size sets the duration.
        var aIncrease = aLevel - GlobalParameterSlider.value;
        // Example: one-second tic, level from 2 to 5: the slider moves for 3 seconds. Without
        // animation the move takes zero time, but the pre, post and sustain intervals below are
        // still added.
        ScaledFloat tweenIntervalTime = new ScaledFloat(
            aAnimate
                ? (float)AnimationTimePerValueChangeTic * Mathf.Abs(aIncrease)
                : 0,
            ApplicationManager.FeedbackDurationScaler);
        m_SliderValueChangeTween = DOTween.Sequence()
            .AppendCallback(() =>
            {
                // The marker opens only for animated changes that take a positive total time; the
                // close callback uses the same test so open and close stay paired.
                if (aAnimate && ((float)AnimationPreDelay + tweenIntervalTime + (float)AnimationPostDelay) > 0)
                {
                    m_BarMarkerAnimator.SetTrigger("Open");
                }
            })
            .AppendInterval(AnimationPreDelay)
            .Append(GlobalParameterSlider.DOValue(aLevel, tweenIntervalTime))
            .AppendInterval(AnimationPostDelay)
            .AppendCallback(() =>
            {
                if (aAnimate && ((float)AnimationPreDelay + tweenIntervalTime + (float)AnimationPostDelay) > 0)
                {
                    m_BarMarkerAnimator.SetTrigger("Close");
                }
            })
            .AppendInterval(IndicatorSustainDelay)
            .AppendCallback(OnSetLevelFinish);
    }
    /// <summary>
    /// At the maximum, both indicators stay on and the frame takes the complete color. Otherwise
    /// both indicators turn off, and at the minimum the markers and active index go back to their
    /// initial setup.
    /// </summary>
    public void OnSetLevelFinish()
    {
        if (Mathf.Approximately(GlobalParameterSlider.value, GlobalParameterSlider.maxValue))
        {
            MaxValueIndicator.SetActive(true);
            FrameImage.color = FrameCompleteColor;
        }
        else
        {
            MaxValueIndicator.SetActive(false);
            MaxOrChangeOfValueIndicator.SetActive(false);
            FrameImage.color = FrameIncompleteColor;

            if (Mathf.Approximately(GlobalParameterSlider.value, GlobalParameterSlider.minValue))
            {
                m_CurrentActiveBarNumberIndex = m_BarNumbers.Length - 1;
                SetStateForAllBarNumbers(m_BarNumbers, EGlobalParameterNumberState.Initial);
            }
        }
    }
    #endregion

    public void TooltipUiIndicator(bool aEnabled)
    {
        if (aEnabled)
        {
            FrameImage.color = FrameCompleteColor;
        }
        else
        {
            FrameImage.color = FrameIncompleteColor;
        }
    }

    /// <summary>
    /// Triggers the same Open and Close marker animations that SetLevel uses.
    /// </summary>
    public void ShowAffectedFeedback(bool aShow)
    {
        string animVar = aShow ? "Open" : "Close";
        m_BarMarkerAnimator.SetTrigger(animVar);
    }

    private void SetStateForAllBarNumbers(HUD_GlobalParameterBarNumber[] aBarNumbers, EGlobalParameterNumberState aState)
    {
        for (int i = 0; i < aBarNumbers.Length; i++)
        {
            aBarNumbers[i].SetState(aState);
        }
    }

    private void UpdateActiveBarNumber()
    {
        // Compute the index based on the slider normalized value. It is like we consider 1 bar number : 1 step.
        int aCurrentActiveBarNumberIndex = (int)(m_SliderStepCount * (1 - GlobalParameterSlider.normalizedValue));        

        if (aCurrentActiveBarNumberIndex != m_CurrentActiveBarNumberIndex && aCurrentActiveBarNumberIndex >= 0 && aCurrentActiveBarNumberIndex < m_BarNumbers.Length)
        {
            // If the bar number value is more than the slider value, we need to do one thing:
            //  - make the in between bar numbers complete.
            // If the bar number value is less than the slider value, we need to do one thing:
            //  - make the in between bar numbers incomplete.
            if (m_CurrentActiveBarNumberIndex < aCurrentActiveBarNumberIndex)
            {
                for (int i = aCurrentActiveBarNumberIndex; i >= m_CurrentActiveBarNumberIndex; i--)
                {
                    m_BarNumbers[i].SetState(EGlobalParameterNumberState.Incomplete);
                    m_CurrentNumbers[i].SetState(EGlobalParameterNumberState.Incomplete);
                }
            }
            else
            {
                for (int i = aCurrentActiveBarNumberIndex + 1; i <= m_BarNumbers.Length - 1; i++)
                {
                    m_BarNumbers[i].SetState(EGlobalParameterNumberState.Complete);
                    m_CurrentNumbers[i].SetState(EGlobalParameterNumberState.Complete);
                }
            }

            // The new index is set Active last, overwriting the Incomplete state that the falling
            // branch gave it.
            m_BarNumbers[aCurrentActiveBarNumberIndex].SetState(EGlobalParameterNumberState.Active);
            m_CurrentNumbers[aCurrentActiveBarNumberIndex].SetState(EGlobalParameterNumberState.Active);
            m_CurrentActiveBarNumberIndex = aCurrentActiveBarNumberIndex;
        }
    }

    /// <summary>
    /// Nothing in this class calls it, so it must be invoked from outside each time the slider
    /// value changes.
    /// </summary>
    public void OnValueChanged()
    {
        UpdateActiveBarNumber();
    }
}
