/*
 * Lets the player choose a new game's settings: rules variant, draft variant, minimum karma, turn
 * time, ranked and AI substitution. Each choice is stored in the application's online game
 * parameters. OnEnable loads the stored values into int fields, and Start renders each one through
 * its Update method. Every button handler changes a field and calls the matching Update method,
 * which redraws the text and writes the value back. Karma is used only online. When joining an
 * existing game, or once the lobby reports the game created, all buttons are hidden. The
 * configuration is saved when the panel is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using LorvaTor.EltaVio;
using LorvaTor.LoggerModule;
using LorvaTor.Audio;
using LorvaTor.Localization;
using LorvaTor;
using com.zenmerix.async;

public class GameSettingsPanel : MonoBehaviour
{
    #region Rules

    [Header("Rules")]
    [SerializeField] private TextMeshProUGUI TxtRules = null;

    #endregion

    #region Draft Variant

    [Header("Draft Variant")]
    [SerializeField] private TextMeshProUGUI TxtDraftVariant = null;

    #endregion

    #region Karma

    [Header("Karma")]
    [SerializeField] private TextMeshProUGUI TxtKarma = null;
    [SerializeField] private List<Image> KarmaDots = null;
    [SerializeField] private Button BtnKarmaPrev = null;
    [SerializeField] private Button BtnKarmaNext = null;

    [SerializeField] private Sprite NormalSprite = null;
    [SerializeField] private Sprite DisabledSprite = null;

    [SerializeField] private Vector3 NormalScale = new Vector3(1, 1, 1);
    [SerializeField] private Vector3 SmallScale = new Vector3(0.7f, 0.7f, 0.7f);

    #endregion

    #region Time

    [Header("Time")]
    [SerializeField] private TextMeshProUGUI TxtTime = null;
    [SerializeField] private Button BtnTimePrev = null;
    [SerializeField] private Button BtnTimeNext = null;

    #endregion

    #region Ranked

    [Header("Ranked")]
    [SerializeField] private TextMeshProUGUI TxtRanked = null;

    #endregion

    #region AI

    [Header("AI")]
    [SerializeField] private TextMeshProUGUI TxtAISub = null;

    #endregion

    #region Colors

    [Header("Colors")]
    [SerializeField] private Color ColorOn;
    [SerializeField] private Color ColorOff;
    [SerializeField] private Color DisabledColor;

    #endregion

    #region Rules Info Popup

    [Header("Rules Info Popup")]
    [SerializeField] private GameObject RulesInfoPopup = null;
    [SerializeField] private TextMeshProUGUI RulesInfoPopupText = null;
    [SerializeField] private GameObject RulesInfoIcon = null;
    [SerializeField] private GameObject RulesCloseIcon = null;

    #endregion

    #region Draft Variant Info Popup

    [Header("Draft Variant Info Popup")]
    [SerializeField] private GameObject DraftVariantInfoPopup = null;
    [SerializeField] private GameObject DraftVariantInfoIcon = null;
    [SerializeField] private GameObject DraftVariantCloseIcon = null;

    #endregion

    /// <summary>
    /// Loaded from the stored variant's int value and used as an index into AllowedGameVariant. A
    /// value of -1 becomes 1 when rendered.
    /// </summary>
    private int m_CurrentRules;
    /// <summary>
    /// This field, m_Ranked and m_UseBotSwap hold 0 for off and 1 for on. Each Update method turns
    /// -1 into 1, and the toggles flip the value with (x + 1) % 2.
    /// </summary>
    private int m_DraftVariant;
    /// <summary>
    /// Selected karma level from 1 to 5, where each level is worth 20 points. m_MaxKarma is the
    /// highest level that the player's own karma allows.
    /// </summary>
    private int m_Karma;
    private int m_MaxKarma;
    /// <summary>
    /// Index into AllowedTimes. The saved value is this index, not a duration.
    /// </summary>
    private int m_CurrentTime;
    private int m_Ranked;
    private int m_UseBotSwap;

    /// <summary>
    /// True when the panel opened on a game that already has an id. It decides whether the buttons
    /// are hidden right away and whether OnDisable unsubscribes.
    /// </summary>
    private bool m_IsJoiningGame;

    void OnEnable()
    {
        // Rules, draft, time, ranked and AI are read even offline, but the karma values below
        // only load for online games.
        m_CurrentRules = (int)ApplicationManager.Instance.Configuration.OnlineGameParameters.GameVariant;
        m_DraftVariant = ApplicationManager.Instance.Configuration.OnlineGameParameters.IsDraftVariantGame;
        m_CurrentTime = ApplicationManager.Instance.Configuration.OnlineGameParameters.GameTime;
        m_Ranked = ApplicationManager.Instance.Configuration.OnlineGameParameters.IsRankedGame;
        m_UseBotSwap = ApplicationManager.Instance.Configuration.OnlineGameParameters.UseBotSwap;

        if (!TM_NordadexManager.Instance.ServerConnection.GameInfo.IsOnline)
            return;

        // Turns stored points into a level: 40 gives 40/20 + 1 = 3, and 80 or more caps at 5.
        m_Karma = Mathf.Min(5, ApplicationManager.Instance.Configuration.OnlineGameParameters.MinimumKarma/20 + 1);
        m_MaxKarma = GetPlayerKarma();

        LorvaTor.LoggerModule.Logger.Log("Game Settings for Game ID:" + TM_NordadexManager.Instance.ServerConnection.GameInfo.GameID, ELogType.OnlineDebug);

        // A positive game id means the game already exists, so its settings are locked at once.
        // Otherwise the panel locks them when the lobby raises its creation event.
        m_IsJoiningGame = TM_NordadexManager.Instance.ServerConnection.GameInfo.GameID > 0;

        if (m_IsJoiningGame)
        {
            EnableAllButtons(false);
        }
        else
        {
            TM_NordadexManager.Instance.ServerConnection.ServerConnection.LobbyGameCreatedEvent += OnGameCreated;
            EnableAllButtons(true);
        }
    }


    /// <summary>
    /// Saves the values that the Update methods wrote into the configuration.
    /// </summary>
    void OnDestroy()
    {
        ApplicationManager.Instance.SaveGameConfiguration();
    }

    /// <summary>
    /// Unity calls Start after the first OnEnable, so these methods read the values loaded there.
    /// Each one writes its value back, which replaces any -1 with a real choice.
    /// </summary>
    void Start()
    {
        UpdateRules();
        UpdateDraftVariant();
        UpdateKarma();
        UpdateTime();
        UpdateRanked();
        UpdateAI();
    }
    /// <summary>
    /// Only the non-joining path subscribes. Removing a handler that was never added has no effect
    /// in C#.
    /// </summary>
    void OnDisable()
    {
        if(!m_IsJoiningGame)
        {
            TM_NordadexManager.Instance.ServerConnection.ServerConnection.LobbyGameCreatedEvent -= OnGameCreated;
        } 
    }
    void OnGameCreated(LobbyGameCreatedRequest aRequest)
    {
        EnableAllButtons(false);
    }

    /// <summary>
    /// Shows or hides whole button GameObjects, including inactive children, instead of switching
    /// interactable. A locked panel therefore shows its values with no arrows at all.
    /// </summary>
    private void EnableAllButtons(bool aEnable)
    {
        List<Button> buttonList = GetComponentsInChildren<Button>(true).ToList();

        foreach (Button b in buttonList)
        {
            b.gameObject.SetActive(aEnable);
        }
    }

    void UpdateRules()
    {
        if (m_CurrentRules == -1)
            m_CurrentRules = 1;

        // The index selects the variant, and variants with no case throw. The choice is pushed to
        // the game info and saved to the configuration.
        EGameVariant aVariant = OnlineGameParameters.AllowedGameVariant[m_CurrentRules];

        switch (aVariant)
        {
            case EGameVariant.BaseGame: TxtRules.text = LocalizationInterface.GetLocalizedText("Menus/NormalRules"); break;
            case EGameVariant.CorporateEra: TxtRules.text = LocalizationInterface.GetLocalizedText("Menus/CorporateRules"); break;
            default: throw new System.NotImplementedException(m_CurrentRules + " Is Not Implemented in GameSettingsPannel");
        }

        TM_NordadexManager.Instance.ServerConnection.GameInfo.SetGameVariant(aVariant);
        ApplicationManager.Instance.Configuration.OnlineGameParameters.GameVariant = aVariant;
    }

    void UpdateDraftVariant()
    {
        if(m_DraftVariant == -1)
            m_DraftVariant = 1;

        TxtDraftVariant.text = string.Format(LocalizationInterface.GetLocalizedText("Menus/DraftVariant"), LocalizationInterface.GetLocalizedText(m_DraftVariant == 1 ? "Menus/On" : "Menus/Off"));
        ApplicationManager.Instance.Configuration.OnlineGameParameters.IsDraftVariantGame = m_DraftVariant;
    }

    void UpdateKarma()
    {
        if (!TM_NordadexManager.Instance.ServerConnection.GameInfo.IsOnline)
            return;

        // Dots at or past m_MaxKarma are disabled at normal scale. The others are small, coloured
        // on below m_Karma and off from it. With max 3 and karma 2, dots 0 and 1 are on, dot 2 is
        // off, and the rest are disabled.
        for (int i = 0; i < KarmaDots.Count; i++)
        {
            if (i >= m_MaxKarma)
            {
                KarmaDots[i].sprite = DisabledSprite;
                KarmaDots[i].rectTransform.localScale = NormalScale;
                KarmaDots[i].color = DisabledColor;
            }
            else
            {
                if (i >= m_Karma)
                {
                    KarmaDots[i].sprite = NormalSprite;
                    KarmaDots[i].transform.localScale = SmallScale;
                    KarmaDots[i].color = ColorOff;
                }
                else
                {
                    KarmaDots[i].sprite = NormalSprite;
                    KarmaDots[i].transform.localScale = SmallScale;
                    KarmaDots[i].color = ColorOn;
                }
            }
        }

        TxtKarma.text = string.Format(LocalizationInterface.GetLocalizedText("Menus/Karma"), m_Karma);

        // OnReduceKarma and OnIncreaseKarma do no bound checks, so these button states are what
        // keep m_Karma between 1 and m_MaxKarma.
        BtnKarmaPrev.interactable = m_Karma > 1;
        BtnKarmaNext.interactable = m_Karma < m_MaxKarma;

        // Stores the level back as points, the inverse of the conversion in OnEnable: level 3
        // saves (3 - 1) * 20 = 40.
        ApplicationManager.Instance.Configuration.OnlineGameParameters.MinimumKarma = Mathf.Max(0, (m_Karma - 1) * 20);

    }

    void UpdateTime()
    {
        // Stepping below 0 or past the end, and an unset -1, all land on the first entry.
        if (m_CurrentTime >= OnlineGameParameters.AllowedTimes.Count || m_CurrentTime == -1)
            m_CurrentTime = 0;

        // Item2 picks the unit. At least 24*60*60 gives the day abbreviation and at least 60*60
        // the hour one; anything less gives minutes. Item1 is the number placed before the unit,
        // so an entry whose Item2 is 7200 shows Item1 with the hour abbreviation.
        string timeAbbreviation = OnlineGameParameters.AllowedTimes[m_CurrentTime].Item2 >= 24 * 60 * 60 ? LocalizationInterface.GetLocalizedText("Menus/DaysAbbreviation") : 
            OnlineGameParameters.AllowedTimes[m_CurrentTime].Item2 >= 60 * 60 ? LocalizationInterface.GetLocalizedText("Menus/HoursAbbreviation") : 
            LocalizationInterface.GetLocalizedText("Menus/MinutesAbbreviation");

        TxtTime.text = OnlineGameParameters.AllowedTimes[m_CurrentTime].Item1 + timeAbbreviation;
        BtnTimePrev.interactable = m_CurrentTime > 0;
        BtnTimeNext.interactable = m_CurrentTime < OnlineGameParameters.AllowedTimes.Count - 1;

        ApplicationManager.Instance.Configuration.OnlineGameParameters.GameTime = m_CurrentTime;
    }

    void UpdateRanked()
    {
        if (m_Ranked == -1)
            m_Ranked = 1;

        TxtRanked.text = string.Format(LocalizationInterface.GetLocalizedText("Menus/Ranked"), LocalizationInterface.GetLocalizedText(m_Ranked == 1 ? "Menus/On" : "Menus/Off"));
        ApplicationManager.Instance.Configuration.OnlineGameParameters.IsRankedGame = m_Ranked;
    }

    void UpdateAI()
    {
        if(m_UseBotSwap == -1)
            m_UseBotSwap = 1;

        TxtAISub.text = string.Format(LocalizationInterface.GetLocalizedText("Menus/AISub"), LocalizationInterface.GetLocalizedText(m_UseBotSwap == 1 ? "Menus/On" : "Menus/Off"));
        ApplicationManager.Instance.Configuration.OnlineGameParameters.UseBotSwap = m_UseBotSwap;
    }

    /// <summary>
    /// Highest selectable level: the connected player's karma divided by 20, plus one, capped at 5.
    /// Karma 40 gives 3, which lets the player require at most 40 points.
    /// </summary>
    int GetPlayerKarma()
    {
        return Mathf.Min( 5, Mathf.CeilToInt((float)(NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.karma / 20)) + 1);
    }

    /// <summary>
    /// Cycles backward with wrap-around. It also refreshes the popup text so an open rules popup
    /// follows the choice.
    /// </summary>
    public void OnPreviousRules()
    {
        AudioInterface.PlaySound("SFX_SELECT_CARD");
        if (m_CurrentRules == 0)
            m_CurrentRules = OnlineGameParameters.AllowedGameVariant.Count - 1;
        else
            m_CurrentRules--;

        UpdateRules();
        ChangeRuleInfoText();
    }

    /// <summary>
    /// Cycles forward and wraps from the last variant to index 0.
    /// </summary>
    public void OnNextRules()
    {
        AudioInterface.PlaySound("SFX_SELECT_CARD");
        if (m_CurrentRules == OnlineGameParameters.AllowedGameVariant.Count - 1)
            m_CurrentRules = 0;
        else
            m_CurrentRules++;

        UpdateRules();
        ChangeRuleInfoText();
    }

    public void OnToggleDraft()
    {
        AudioInterface.PlaySound("SFX_SELECT_CARD");
        m_DraftVariant = (m_DraftVariant + 1)%2;

        UpdateDraftVariant();
    }

    /// <summary>
    /// Toggles the popup and shows the info icon or the close icon to match its new state. The text
    /// is set again on every toggle.
    /// </summary>
    public void OnRulesInfoButtonClick()
    {
        RulesInfoPopup.SetActive(!RulesInfoPopup.activeSelf);
        RulesInfoIcon.SetActive(!RulesInfoPopup.activeSelf);
        RulesCloseIcon.SetActive(RulesInfoPopup.activeSelf);

        ChangeRuleInfoText();
    }

    /// <summary>
    /// Uses the same variant mapping as UpdateRules, with tooltip texts for the popup.
    /// </summary>
    private void ChangeRuleInfoText()
    {
        switch (OnlineGameParameters.AllowedGameVariant[m_CurrentRules])
        {
            case EGameVariant.BaseGame: RulesInfoPopupText.text = LocalizationInterface.GetLocalizedText("Tooltip/RuleType_standard"); break;
            case EGameVariant.CorporateEra: RulesInfoPopupText.text = LocalizationInterface.GetLocalizedText("Tooltip/RuleType_corporate"); break;
            default: throw new System.NotImplementedException(m_CurrentRules + " Is Not Implemented in GameSettingsPannel");
        }
    }

    public void OnDraftVariantInfoButtonClick()
    {
        DraftVariantInfoPopup.SetActive(!DraftVariantInfoPopup.activeSelf);
        DraftVariantInfoIcon.SetActive(!DraftVariantInfoPopup.activeSelf);
        DraftVariantCloseIcon.SetActive(DraftVariantInfoPopup.activeSelf);
    }

    /// <summary>
    /// Only the interactable states that UpdateKarma sets keep this within range.
    /// </summary>
    public void OnReduceKarma()
    {
        AudioInterface.PlaySound("SFX_SELECT_CARD");
        m_Karma--;
        UpdateKarma();
    }

    public void OnIncreaseKarma()
    {
        AudioInterface.PlaySound("SFX_SELECT_CARD");
        m_Karma++;
        UpdateKarma();
    }

    /// <summary>
    /// UpdateTime resets any index that falls out of range to 0.
    /// </summary>
    public void OnReduceTime()
    {
        AudioInterface.PlaySound("SFX_SELECT_CARD");
        m_CurrentTime--;
        UpdateTime();
    }

    public void OnIncreaseTime()
    {
        AudioInterface.PlaySound("SFX_SELECT_CARD");
        m_CurrentTime++;
        UpdateTime();
    }

    public void OnToggleRanked()
    {
        AudioInterface.PlaySound("SFX_SELECT_CARD");
        m_Ranked = (m_Ranked + 1) % 2;
        UpdateRanked();
    }

    public void OnToggleAI()
    {
        AudioInterface.PlaySound("SFX_SELECT_CARD");
        m_UseBotSwap = (m_UseBotSwap + 1) % 2;
        UpdateAI();
    }
}
