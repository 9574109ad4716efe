/*
 * Shows queued text callouts on the HUD one at a time. Show enqueues a message and starts it when
 * no callout is being handled. ShowNextQueuedCallout splits the message into lines of about
 * MaxCharactersPerLine characters, instantiates one line object per piece, anchors the container
 * and fades the lines in. A callout ends through a timed coroutine, HideWithTransition or Hide,
 * and each path reaches OnHideComplete, which runs the callout's callback and pulls the next
 * queued one. A non-null m_CalloutBeingHandled marks that a callout is active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.Audio;
using TMPro;
using UnityEngine;


public class HUD_Callout : MonoBehaviour
{
    [SerializeField] private RectTransform CalloutLineContainer;
    [SerializeField] private HUD_CalloutLine CalloutLinePrefab;
    [SerializeField] private float CenteredAnchorY = 0.5f;
    [SerializeField] private float TopAnchorY = 0.85f;

    [SerializeField] private int MaxCharactersPerLine = 40;
    [SerializeField] private float FadeSpeed = 0.25f;

    private class CalloutInfo
    {
        /// <summary>
        /// A duration of zero or less means no timed hide, so the callout stays until Hide or
        /// HideWithTransition is called.
        /// </summary>
        public CalloutInfo(string aMessage, bool aIsCentered, float aDuration = -1.0f, EPlayerColor aColor = EPlayerColor.None, Action aCallback = null, string aAudioID = "")
        {
            Message = aMessage;
            IsCentered = aIsCentered;
            Duration = aDuration;
            Color = aColor;
            Callback = aCallback;
            AudioID = aAudioID;
        }

        public string Message;
        public bool IsCentered;
        public float Duration;
        public EPlayerColor Color;
        public Action Callback;
        public string AudioID;
        /// <summary>
        /// Coroutine of a pending hide; non-null means a hide is already scheduled, which
        /// HideWithTransition checks and Hide stops.
        /// </summary>
        public Coroutine DelayedHide;
    }

    private CalloutInfo m_CalloutBeingHandled;
    private List<HUD_CalloutLine> m_Lines = new List<HUD_CalloutLine>();
    private Queue<CalloutInfo> m_PendingCallouts = new Queue<CalloutInfo>();
    /// <summary>
    /// Set true in ShowCallout and false once the queue is found empty after a hide.
    /// </summary>
    public bool Showing = false;

    public void Show(string aMessage, bool aIsCentered, float aDuration = -1.0f, EPlayerColor aColor = EPlayerColor.None, Action aCallback = null, string aAudioID = "")
    {
        //Do not show callout outside game
        if (GameManager.Instance.Game.GameFlow.IsReloadingGame)
        {
            // While the game reloads, the message is dropped but its callback still runs, so
            // callers waiting on it continue.
            if(aCallback != null)
            {
                aCallback();
            }
            return;
        }

        m_PendingCallouts.Enqueue(new CalloutInfo(aMessage, aIsCentered, aDuration, aColor, aCallback, aAudioID));

        if (m_CalloutBeingHandled == null)
        {
            ShowNextQueuedCallout();
        }
    }

    public void ShowNextQueuedCallout()
    {
        if (m_PendingCallouts.Count > 0)
        {
            m_CalloutBeingHandled = m_PendingCallouts.Dequeue();
            CreateCalloutLines(m_CalloutBeingHandled.Message);
            ShowCallout(m_CalloutBeingHandled);
        }
        else
        {
            // Reached only when nothing is pending, so Showing goes false after the last callout
            // has hidden.
            Showing = false;
        }
    }

    //======================================================================================================
    // Show/Hide Methods

    private void ShowCallout(CalloutInfo aCalloutInfo)
    {
        //Select correct anchor point
        RectTransform container = transform as RectTransform;
        // Equal min and max anchors stretch the container across its parent's width and pin it at
        // 0.5 or 0.85 of the parent's height by default.
        container.anchorMin = new Vector2(0.0f, aCalloutInfo.IsCentered ? CenteredAnchorY : TopAnchorY);
        container.anchorMax = new Vector2(1.0f, aCalloutInfo.IsCentered ? CenteredAnchorY : TopAnchorY);
        
        container.anchoredPosition = Vector2.zero;

        //Set Duration to 0 if Game is Reloading
        float duration = GameManager.Instance.Game.GameFlow.IsReloadingGame ? 0 : aCalloutInfo.Duration;

        Showing = true;

        for (int i = 0; i < m_Lines.Count; ++i)
        {
            HUD_CalloutLine line = m_Lines[i];
            line.Show(FadeSpeed, aCalloutInfo.Color);
        }
        
        if(!string.IsNullOrEmpty(aCalloutInfo.AudioID))
        {
            AudioInterface.PlaySound(aCalloutInfo.AudioID);
        }

        if (duration > 0.0f)
        {
            // With FadeSpeed 0.25 and a duration of 2, the lines start fading at 2.25 s and the
            // next callout starts at 2.5 s.
            aCalloutInfo.DelayedHide = StartCoroutine(HideWithAnimation(duration));
        }
    }

    public void Hide()
    {
        if (m_CalloutBeingHandled == null) return;

        if (m_CalloutBeingHandled.DelayedHide != null)
        {
            // Stopping the pending coroutine keeps it from running OnHideComplete a second time
            // after the immediate hide.
            StopCoroutine(m_CalloutBeingHandled.DelayedHide);
        }

        HideImmediately();
    }

    public void HideWithTransition()
    {
        // Skipped when a hide is already scheduled, so repeated calls do not start overlapping
        // coroutines.
        if (m_CalloutBeingHandled == null || m_CalloutBeingHandled.DelayedHide != null) return;

        m_CalloutBeingHandled.DelayedHide = StartCoroutine(HideWithAnimation());
    }

    public void ClearPending()
    {
        // Queued callouts are dropped without being shown, but their callbacks still run; the
        // current callout is left alone.
        while (m_PendingCallouts.Count > 0)
        {
            CalloutInfo info = m_PendingCallouts.Dequeue();
            
            if(info != null && info.Callback != null)
            {
                info.Callback();
            }
        }
    }

    //======================================================================================================
    // Line Methods

    private void CreateCalloutLines(string aMessage)
    {
        List<string> splitMessage = SplitMessageInLines(aMessage);
        // A new list replaces the old one; the old lines were already handed to HideLines, which
        // has them destroy themselves after their fade.
        m_Lines = new List<HUD_CalloutLine>();

        foreach (string message in splitMessage)
        {
            HUD_CalloutLine newLine = Instantiate(CalloutLinePrefab, CalloutLineContainer);
            newLine.Initialize(message);
            m_Lines.Add(newLine);
        }
    }

    private List<string> SplitMessageInLines(string aMessage)
    {
        List<string> newMessage = new List<string>();
        newMessage.Add(string.Empty);

        string[] splitWords = aMessage.Split(' ');
        int characterCounter = 0;

        for (int i = 0; i < splitWords.Length; ++i)
        {
            // Only word lengths are counted, not spaces. With 40 per line and words of 20, 15 and
            // 10 characters, the totals 20 and 35 stay on the first line, while 45 starts a new
            // line holding the third word and resets the counter to 10.
            characterCounter += splitWords[i].Length;

            if (characterCounter < MaxCharactersPerLine)
            {
                newMessage[newMessage.Count - 1] += " " + splitWords[i];
            }
            else
            {
                characterCounter = splitWords[i].Length;
                newMessage.Add(splitWords[i]);
            }
        }

        return newMessage;
    }

    //======================================================================================================
    // Hide Methods

    private IEnumerator HideWithAnimation(float aDuration = 0.0f)
    {
        // The first wait lets the fade-in finish before the display time begins, and the last wait
        // lets the fade-out finish before the next callout appears.
        yield return new WaitForSeconds(FadeSpeed);

        if (aDuration > 0.0f)
        {
            yield return new WaitForSeconds(aDuration);
        }

        HideLines();

        yield return new WaitForSeconds(FadeSpeed);

        OnHideComplete();
    }

    private void HideImmediately()
    {
        HideLines();
        OnHideComplete();
    }

    private void OnHideComplete()
    {
        
        if (m_CalloutBeingHandled != null && m_CalloutBeingHandled.Callback != null)
        {
            m_CalloutBeingHandled.Callback();
        }
        m_CalloutBeingHandled = null;

        ShowNextQueuedCallout();
    }

    private void HideLines()
    {
        foreach (HUD_CalloutLine line in m_Lines)
        {
            if (line != null && line.gameObject != null)
            {
                line.Hide(FadeSpeed);
            }
        }

        // Clearing the list here keeps the next callout's lines separate from these, which destroy
        // themselves after fading.
        m_Lines.Clear();
    }
}
