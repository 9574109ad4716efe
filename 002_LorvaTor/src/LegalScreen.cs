/*
 * Shows the privacy policy and the terms of service as two scrolling tabs, each showing a sliding
 * window of four consecutive localized text blocks instead of the whole document. Start creates
 * one TabScreen per tab and fills both through UpdateText. When a tab's scrollbar moves, the
 * handler shifts that tab's window by one key once the value passes a threshold taken from the
 * line counts of the window's first or last block. UpdateText then rebuilds that tab's text and
 * thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using LorvaTor.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LegalScreen : LorvaTor.ScreenModule.BaseScreen
{
    [SerializeField]
    private TextMeshProUGUI PrivacyPolicyText;
    [SerializeField]
    private TextMeshProUGUI TermsText;
    [SerializeField]
    private Scrollbar PrivacyPolicyScrollbar;
    [SerializeField]
    private Scrollbar TermsScrollbar;

    /// <summary>
    /// Holds the scroll state of one tab; currentKeyId is the number of the first key shown,
    /// starting at 1, and max is the highest key number the window may reach.
    /// </summary>
    private class TabScreen
    {
        /// <summary>
        /// Line counts of the shown blocks in order, so index 0 is the first block and index
        /// PAGE_LOADED_COUNT - 1 the last.
        /// </summary>
        public List<int> linesCount;
        public int currentKeyId;
        /// <summary>
        /// A float, so the divisions in UpdateText give fractions instead of truncated integers.
        /// </summary>
        public float totalLines;
        /// <summary>
        /// The scrollbar value from the last handler call that did not move the window, used to
        /// tell the scroll direction.
        /// </summary>
        public float lastvalue;
        public float tochangeBefore;
        public float tochangeAfter;
        public int max;
        public string keyPrefixe;

        public TextMeshProUGUI textMesh;
        public Scrollbar scrollbar;

        public TabScreen(int max, string keyPrefixe, TextMeshProUGUI textMesh, Scrollbar scrollbar)
        {
            linesCount = new List<int>();
            currentKeyId = 1;

            this.max = max;
            this.keyPrefixe = keyPrefixe;
            this.textMesh = textMesh;
            this.scrollbar = scrollbar;
        }
    };

    private const int PP_SCREEN = 0;
    private const int TOS_SCREEN = 1;

    private const int MAX_PP = 12;
    private const int MAX_TOS = 15;

    private const int PAGE_LOADED_COUNT = 4;

    private TabScreen[] tabScreens;

    // Use this for initialization
    void Start()
    {
        tabScreens = new TabScreen[] { new TabScreen(MAX_PP, "Legal/PP_", PrivacyPolicyText, PrivacyPolicyScrollbar),
            new TabScreen(MAX_TOS, "Legal/TOS_", TermsText, TermsScrollbar) };

        UpdateText(PP_SCREEN);
        UpdateText(TOS_SCREEN);
    }

    private void UpdateText(int TabScreenId)
    {
        tabScreens[TabScreenId].totalLines = 0;
        tabScreens[TabScreenId].linesCount.Clear();
        tabScreens[TabScreenId].textMesh.text = string.Empty;

        // The window covers currentKeyId to currentKeyId + 3, and each key is the prefix plus a
        // two-digit number, so privacy key 3 becomes Legal/PP_03.
        for (int i = tabScreens[TabScreenId].currentKeyId; i < tabScreens[TabScreenId].currentKeyId + PAGE_LOADED_COUNT; i++)
        {
            string textKey = tabScreens[TabScreenId].keyPrefixe + i.ToString("D2");
            string textValue = LocalizationInterface.GetLocalizedText(textKey) + "\n\n";

            // Splitting on newline gives the newline count plus one, so a one-line text with its
            // two appended newlines counts as 3 lines.
            int linesCount = textValue.Split('\n').Length;

            tabScreens[TabScreenId].linesCount.Add(linesCount);

            tabScreens[TabScreenId].totalLines += linesCount;
            tabScreens[TabScreenId].textMesh.text += textValue;
        }

        // Example: a first block of 3 lines in 20 in total gives tochangeBefore = 1 - 3/20 = 0.85,
        // and a last block of 5 lines gives tochangeAfter = 5/20 = 0.25.
        tabScreens[TabScreenId].tochangeBefore = 1f - tabScreens[TabScreenId].linesCount[0] / tabScreens[TabScreenId].totalLines;
        tabScreens[TabScreenId].tochangeAfter = tabScreens[TabScreenId].linesCount[PAGE_LOADED_COUNT - 1] / tabScreens[TabScreenId].totalLines;
    }

    //Event triggered by the Terms of Service UI Component
    public void OnTermsScrollbarValueChanged()
    {
        StartCoroutine(OnScrollbarValueChanged(TOS_SCREEN));
    }

    //Event triggered by the PrivacyPolicy UI Component
    public void OnPrivacyPolicyScrollbarValueChanged()
    {
        StartCoroutine(OnScrollbarValueChanged(PP_SCREEN));
    }

    //Even triggered by the two previous methods
    private IEnumerator OnScrollbarValueChanged(int TabScreenId)
    {
        float newValue = tabScreens[TabScreenId].scrollbar.value;
        bool hasToChange = false;

        // Moves forward only while the window's last key stays within max, so with MAX_PP of 12
        // the start stops at 9, showing keys 09 to 12.
        if (tabScreens[TabScreenId].currentKeyId + PAGE_LOADED_COUNT <= tabScreens[TabScreenId].max
            && newValue < tabScreens[TabScreenId].lastvalue && newValue <= tabScreens[TabScreenId].tochangeAfter)
        {
            tabScreens[TabScreenId].currentKeyId++;
            hasToChange = true;
        }
        else if (tabScreens[TabScreenId].currentKeyId > 1
            && newValue > tabScreens[TabScreenId].lastvalue && newValue >= tabScreens[TabScreenId].tochangeBefore)
        {
            tabScreens[TabScreenId].currentKeyId--;
            hasToChange = true;
        }
        else
        {
            // lastvalue changes only here, so after a shift the next call still compares against
            // the value from before that shift.
            tabScreens[TabScreenId].lastvalue = newValue;
        }

        if (hasToChange)
        {
            UpdateText(TabScreenId);
            yield return null;
        }

    }

}
