/*
 * Edits the online game filter used by the server browser: rules variant, draft variant, minimum
 * karma, turn time, player count, ranked and AI swap. Init must run after the screen is shown,
 * because it binds m_Filter to the configuration's OnlineFilter object. Every button writes
 * straight into that shared object. Each Update method redraws one group of widgets, and some also
 * pull an out-of-range value back into range. Done returns to the previous screen and makes it
 * reread the filter, and OnDestroy saves the configuration so the edits persist.
 */
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.Events;
using LorvaTor.ScreenModule;
using LorvaTor.EltaVio;
using LorvaTor.Events;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using LorvaTor.Variables;
using UnityEngine;
using LorvaTor.Audio;
using LorvaTor.Events;
using LorvaTor.LoggerModule;
using System;
using UnityEngine.Analytics;
using UnityEngine.Assertions;
using com.zenmerix;

public class ServerBrowserFilterScreen : BaseScreen
{
    #region private fields

    /// <summary>
    /// Same instance as ApplicationManager.Instance.Configuration.OnlineFilter, so changes made
    /// here are seen by every other reader of the configuration.
    /// </summary>
    private OnlineGameParameters m_Filter;

    #endregion

    #region private serializable fields

    [Header("Rules")]
    [SerializeField]
    private TMPro.TextMeshProUGUI TxtRules;

    [Header("Ranked")]
    [SerializeField]
    private UnityEngine.UI.Button BtnDraftVariantYes;
    [SerializeField]
    private UnityEngine.UI.Button BtnDraftVariantAny;
    [SerializeField]
    private UnityEngine.UI.Button BtnDraftVariantNo;

    [Header("Karma")]
    [SerializeField]
    private TMPro.TextMeshProUGUI TxtKarma;
    [SerializeField]
    private System.Collections.Generic.List<UnityEngine.UI.Image> KarmaDots;
    [SerializeField]
    private UnityEngine.UI.Button BtnKarmaPrev;
    [SerializeField]
    private UnityEngine.UI.Button BtnKarmaNext;
    [SerializeField]
    private Sprite NormalSprite;
    [SerializeField]
    private Sprite DisabledSprite;
    [SerializeField]
    private Vector3 NormalScale = new Vector3(1, 1, 1);
    [SerializeField]
    private Vector3 SmallScale = new Vector3(0.7f, 0.7f, 0.7f);

    [Header("Time")]
    [SerializeField]
    private TMPro.TextMeshProUGUI TxtTime;
    [SerializeField]
    private UnityEngine.UI.Button BtnTimePrev;
    [SerializeField]
    private UnityEngine.UI.Button BtnTimeNext;

    [Header("Player")]
    [SerializeField]
    private TMPro.TextMeshProUGUI TxtPlayer;
    [SerializeField]
    private UnityEngine.UI.Button BtnPlayerPrev;
    [SerializeField]
    private UnityEngine.UI.Button BtnPlayerNext;

    [Header("Ranked")]
    [SerializeField]
    private UnityEngine.UI.Button BtnRankedYes;
    [SerializeField]
    private UnityEngine.UI.Button BtnRankedAny;
    [SerializeField]
    private UnityEngine.UI.Button BtnRankedNo;

    [Header("AI")]
    [SerializeField]
    private UnityEngine.UI.Button BtnWithAiYes;
    [SerializeField]
    private UnityEngine.UI.Button BtnWithAiAny;
    [SerializeField]
    private UnityEngine.UI.Button BtnWithAiNo;

    [Header("Colors")]
    [SerializeField]
    private Color ColorOn;
    [SerializeField]
    private Color ColorOff;
    [SerializeField]
    private Color DisabledColor;

    #endregion

    #region private fields

    /// <summary>
    /// Exclusive upper bound for MinimumKarma, at most 6; it is set once in Init from the connected
    /// player's karma.
    /// </summary>
    private int m_MaxKarma;

    #endregion

    #region public methods

    public void Init()
    {
        m_Filter = ApplicationManager.Instance.Configuration.OnlineFilter;
        // One step per 20 karma plus 2, capped at 6. For karma 45, 45 / 20 rounds to 2, and adding
        // 2 gives 4, so MinimumKarma cycles through 1, 2 and 3.
        m_MaxKarma = Mathf.Min(6, Mathf.RoundToInt(NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.karma / 20) + 2);

        // A missing filter is created and stored back in the configuration, so the browser and
        // later visits share the same object.
        if (m_Filter == null)
        {
            m_Filter = new OnlineGameParameters();
            ApplicationManager.Instance.Configuration.OnlineFilter = m_Filter;
        }

        // Draws every group once so the widgets match the loaded filter.
        UpdateRules();
        UpdateDraftVarient();
        UpdateKarma();
        UpdateTime();
        UpdatePlayerCount();
        UpdateRanked();
        UpdateWithAi();
    }

    public void OnDoneButtonClick()
    {
        // Expects the previous screen to be the server browser; SetFilter makes it use the edited
        // filter when the next game list arrives.
        ServerBrowserScreen previousScreen = ScreenManager.Instance.ShowLastScreen() as ServerBrowserScreen;
        previousScreen.SetFilter();

        ScreenManager.Instance.HideScreen(this, false);
    }

    public void OnPreviousRules()
    {
        // Steps through EGameVariant in declaration order and wraps between Any and CorporateEra,
        // so the ring depends on Any being the first value and CorporateEra the last.
        m_Filter.GameVariant--;
        if (m_Filter.GameVariant < EGameVariant.Any)
        {
            m_Filter.GameVariant = EGameVariant.CorporateEra;
        }
        UpdateRules();
    }

    public void OnNextRules()
    {
        m_Filter.GameVariant++;
        if (m_Filter.GameVariant > EGameVariant.CorporateEra)
        {
            m_Filter.GameVariant =  EGameVariant.Any;
        }
        UpdateRules();
    }

    /// <summary>
    /// Yes, No and Any are stored as 1, 0 and -1; the browser's IsInFilters treats -1 as no
    /// restriction.
    /// </summary>
    public void OnDraftVariantYes()
    {
        m_Filter.IsDraftVariantGame = 1;
        UpdateDraftVarient();
    }

    public void OnDraftVariantNo()
    {
        m_Filter.IsDraftVariantGame = 0;
        UpdateDraftVarient();
    }

    public void OnDraftVariantAny()
    {
        m_Filter.IsDraftVariantGame = -1;
        UpdateDraftVarient();
    }


    public void OnReduceKarma()
    {
        // Decrements without wrapping; UpdateKarma draws whatever value results.
        m_Filter.MinimumKarma--;
        UpdateKarma();
    }

    public void OnIncreaseKarma()
    {
        // Wraps within 1 to m_MaxKarma - 1. With m_MaxKarma 4, the value 3 becomes 4 % 4 = 0,
        // which is turned into 1.
        m_Filter.MinimumKarma = (m_Filter.MinimumKarma + 1) % m_MaxKarma;
        if (m_Filter.MinimumKarma == 0)
        {
            m_Filter.MinimumKarma = 1;
        }
        UpdateKarma();
    }

    public void OnReduceTime()
    {
        // GameTime is an index into OnlineGameParameters.AllowedTimes, with -1 meaning any time.
        // UpdateTime wraps overflow, and its button states stop the value at both ends.
        m_Filter.GameTime--;
        UpdateTime();
    }

    public void OnIncreaseTime()
    {
        m_Filter.GameTime++;
        UpdateTime();
    }

    public void OnReducePlayerCount()
    {
        // NbPlayers 1 stands for any player count; UpdatePlayerCount resets values outside 1 to
        // the server's maximum.
        m_Filter.NbPlayers--;
        UpdatePlayerCount();
    }

    public void OnIncreasePlayerCount()
    {
        m_Filter.NbPlayers++;
        UpdatePlayerCount();
    }

    public void OnRankedYes()
    {
        m_Filter.IsRankedGame = 1;
        UpdateRanked();
    }

    public void OnRankedNo()
    {
        m_Filter.IsRankedGame = 0;
        UpdateRanked();
    }

    public void OnRankedAny()
    {
        m_Filter.IsRankedGame = -1;
        UpdateRanked();
    }

    public void OnWithAiYes()
    {
        m_Filter.UseBotSwap = 1;
        UpdateWithAi();
    }

    public void OnWithAiNo()
    {
        m_Filter.UseBotSwap = 0;
        UpdateWithAi();
    }

    public void OnWithAiAny()
    {
        m_Filter.UseBotSwap = -1;
        UpdateWithAi();
    }

    #endregion

    #region MonoBehaviour methods

    private void OnDestroy()
    {
        // Persists the configuration, including the filter edited here, whenever the screen is
        // destroyed.
        ApplicationManager.Instance.SaveGameConfiguration(false);
        base.OnDestroy();
    }

    #endregion

    #region private methods

    private void UpdateRules()
    {
        // Values other than the three handled cases leave the previous text unchanged.
        switch (m_Filter.GameVariant)
        {
            case EGameVariant.Any:
                TxtRules.text = LocalizationInterface.GetLocalizedText("Menus/Any");
                break;
            case EGameVariant.BaseGame:
                TxtRules.text = LocalizationInterface.GetLocalizedText("Menus/NormalRules");
                break;
            case EGameVariant.CorporateEra:
                TxtRules.text = LocalizationInterface.GetLocalizedText("Menus/CorporateRules");
                break;
        }
    }

    private void UpdateDraftVarient()
    {
        // The button of the current choice is made non-interactable to mark it as selected; the
        // other two stay clickable.
        BtnDraftVariantYes.interactable = m_Filter.IsDraftVariantGame != 1;
        BtnDraftVariantNo.interactable = m_Filter.IsDraftVariantGame != 0;
        BtnDraftVariantAny.interactable = m_Filter.IsDraftVariantGame != -1;
    }

    private void UpdateKarma()
    {
        for (int i = 0; i < KarmaDots.Count; ++i)
        {
            // Dots past index m_MaxKarma - 2 cannot be reached by MinimumKarma and are drawn
            // disabled at normal scale. With m_MaxKarma 4, dots 0 to 2 are usable and dots from 3
            // onward are disabled.
            if (i > m_MaxKarma - 2)
            {
                KarmaDots[i].sprite = this.DisabledSprite;
                KarmaDots[i].rectTransform.localScale = this.NormalScale;
                KarmaDots[i].color = this.DisabledColor;

                continue;
            }

            // Usable dots up to index MinimumKarma - 1 are lit with ColorOn, so MinimumKarma 2
            // lights dots 0 and 1. The remaining usable dots use ColorOff, and both states use the
            // small scale.
            if (i > m_Filter.MinimumKarma - 1)
            {
                KarmaDots[i].sprite = this.NormalSprite;
                KarmaDots[i].transform.localScale = this.SmallScale;
                KarmaDots[i].color = this.ColorOff;
            }
            else
            {
                KarmaDots[i].sprite = this.NormalSprite;
                KarmaDots[i].transform.localScale = this.SmallScale;
                KarmaDots[i].color = this.ColorOn;
            }
        }
    }

    private void UpdateTime()
    {
        // Only overflow wraps here, to the first allowed time; -1 is kept as the value for any
        // time.
        if (m_Filter.GameTime >= OnlineGameParameters.AllowedTimes.Count)
        {
            m_Filter.GameTime = 0;
        }

        if (m_Filter.GameTime == -1)
        {
            TxtTime.text = LocalizationInterface.GetLocalizedText("Menus/Any");
        }
        else
        {
            // Item2 is a duration in seconds and only picks the unit label; Item1 is the number
            // displayed. For example, 7200 seconds falls in the hours branch, so the text is Item1
            // followed by the hours abbreviation.
            int nbSeconds = OnlineGameParameters.AllowedTimes[m_Filter.GameTime].Item2;

            string unit = "Menus/MinutesAbbreviation";
            if (nbSeconds >= 86400)
            {
                // Day (since about 1 day)
                unit = "Menus/DaysAbbreviation";
            }
            else if (nbSeconds >= 3600)
            {
                unit = "Menus/HoursAbbreviation";
            }

            TxtTime.text = OnlineGameParameters.AllowedTimes[m_Filter.GameTime].Item1 + LocalizationInterface.GetLocalizedText(unit);
        }

        // Previous stops at -1, the value for any time; next stops at the last allowed time.
        BtnTimePrev.interactable = m_Filter.GameTime > -1;
        BtnTimeNext.interactable = m_Filter.GameTime < OnlineGameParameters.AllowedTimes.Count - 1;
    }

    private void UpdatePlayerCount()
    {
        // Any count outside 1 to the server's maximum falls back to 2 before it is displayed.
        if (m_Filter.NbPlayers < 1 || m_Filter.NbPlayers > TM_NordadexManager.Instance.ServerConnection.GameInfo.GetMaxPlayer())
        {
            m_Filter.NbPlayers = 2;
        }

        if (m_Filter.NbPlayers == 1)
        {
            TxtPlayer.text = LocalizationInterface.GetLocalizedText("Menus/Any");
        }
        else
        {
            TxtPlayer.text = m_Filter.NbPlayers.ToString();
        }

        BtnPlayerPrev.interactable = m_Filter.NbPlayers > 1;
        // Next is disabled once the count reaches the server's maximum players.
        BtnPlayerNext.interactable = m_Filter.NbPlayers < TM_NordadexManager.Instance.ServerConnection.GameInfo.GetMaxPlayer();
    }

    private void UpdateRanked()
    {
        // Same selected-button convention as the draft variant group, here for the ranked setting.
        BtnRankedYes.interactable = m_Filter.IsRankedGame != 1;
        BtnRankedNo.interactable = m_Filter.IsRankedGame != 0;
        BtnRankedAny.interactable = m_Filter.IsRankedGame != -1;
    }

    private void UpdateWithAi()
    {
        // Same convention for bot swap, where 1, 0 and -1 mean with bots, without bots and any.
        BtnWithAiYes.interactable = m_Filter.UseBotSwap != 1;
        BtnWithAiNo.interactable = m_Filter.UseBotSwap != 0;
        BtnWithAiAny.interactable = m_Filter.UseBotSwap != -1;
    }

    #endregion
}
