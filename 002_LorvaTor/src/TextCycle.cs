/*
 * Cycles a TextMeshProUGUI label through a list of strings on a fixed delay, using a coroutine.
 * Start checks that there are at least two values and a text component. It then starts the cycle,
 * keeping the label's current text as an input template when ReplaceText is set or the first value
 * contains {0}. On each step, Next advances the index with wraparound and writes the template with
 * substitution, a formatted value, or the raw value. OnEnable and OnDisable start and stop the
 * coroutine through the _isStarted flag.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class TextCycle : MonoBehaviour
{
    [Tooltip("List of strings to cycle in, at least two must be filled")]
    public List<string> Values;

    [Tooltip("Change delay in seconds")]
    public float ChangeDelay = 0.5f;

    [Tooltip("Will replace this string in the input string to the current string in 'Values'")]
    public string ReplaceText;

    TextMeshProUGUI _textMesh;
    int _currentIndex;
    string _input;

    bool _isStarted;
    Coroutine _cycleRoutine;

    void Start()
    {
        // With fewer than two values Start returns before _textMesh is set, so OnEnable, OnDisable
        // and StartAnimation then never run a cycle.
        if (Values.Count < 2)
        {
            Debug.LogError("No values to cycle in " + gameObject.name);
            return;
        }
        _textMesh = GetComponent<TextMeshProUGUI>();

        if (_textMesh == null)
        {
            Debug.LogError("TextMeshProUGUI component is required");
            return;
        }

        if (isActiveAndEnabled)
        {
            // Set first value in text if only value is {0}, or if the value contains a replacable text string
            if (!string.IsNullOrEmpty(ReplaceText) || Values[0].Contains("{0}"))
                StartAnimation(_textMesh.text);
            else
                StartAnimation();
        }
    }

    public void StartAnimation(bool aReset = true)
    {
        // Activating the object can run OnEnable, which starts a cycle when none is running; it
        // is stopped below, so the restart stays single.
        gameObject.SetActive(true);

        // Stopping the previous routine keeps only one cycle running, and OnDisable stops the
        // handle kept in _cycleRoutine.
        if (_isStarted && _cycleRoutine != null)
        {
            StopCoroutine(_cycleRoutine);
        }

        if (_textMesh != null)
        {
            _isStarted = true;
            _cycleRoutine = StartCoroutine(Cycle(ChangeDelay));

            if (aReset)
            {
                // An index of -1 lets Next step to 0, so the first value shows at once instead of
                // after the first delay.
                _currentIndex = -1;
                Next();
            }
        }
        enabled = true;
    }

    public void StartAnimation(string aInputString, bool aReset = true)
    {
        _input = aInputString;
        StartAnimation(aReset);
    }

    void OnEnable()
    {
        if (_textMesh == null) return;
        if (!_isStarted)
        {
            StartAnimation();
        }
    }

    void OnDisable()
    {
        if (_textMesh == null) return;
        if (_isStarted)
        {
            if (_cycleRoutine != null)
                StopCoroutine(_cycleRoutine);
            _cycleRoutine = null;
            _isStarted = false;
        }
    }

    /// <summary>
    /// The delay is read once when the coroutine starts, so later changes to ChangeDelay apply only
    /// after the next StartAnimation.
    /// </summary>
    IEnumerator Cycle(float ChangeDelay)
    {
        while (true)
        {
            yield return new WaitForSeconds(ChangeDelay);
            if (isActiveAndEnabled)
            {
                Next();
            }
        }
    }

    void Next()
    {
        _currentIndex++;
        // With three values, index 2 steps to 3 and wraps back to 0.
        if( _currentIndex >= Values.Count )
        {
            _currentIndex = 0;
        }
        if( !string.IsNullOrEmpty(_input) )
        {

            if( !string.IsNullOrEmpty(ReplaceText ))
            {
                _textMesh.text = _input.Replace(ReplaceText, Values[_currentIndex]);
            }
            else
            {
                // The value is the format string and the input is its argument, so the value
                // "{0}." with input "Wait" gives "Wait.".
                _textMesh.text = string.Format( Values[_currentIndex], _input );
            }
        }
        else
        {
            _textMesh.text = Values[_currentIndex];
        }
    }
}
