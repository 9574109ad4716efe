/*
 * Drives one player's tab in the board HUD. Initialize stores the player's board data, decides
 * whether the tab shows the local-human "you" variant or the normal one, colours both variants and
 * sets the corporation icon. Subclasses can override ShowInfoPanel, GetInfoText and
 * GetInfoTextColor to change when the highlighted variant appears and what it says. SetValue
 * updates the shown number independently of that setup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LorvaTor;

public class BasePlayerTab : MonoBehaviour
{
    [SerializeField]
    private HUD_IdentifierTab       m_NormalTabIdentifier;
    [SerializeField]
    private HUD_IdentifierTab       m_PlayerTabIdentifier;
    [SerializeField]
    private Image                   m_Corporation;
    [SerializeField]
    private TextMeshProUGUI         m_YouText;
    [SerializeField]
    private TextMeshProUGUI         m_Value;


    /// <summary>
    /// Whichever of the two identifier tabs is active; only ShowInfoPanel(bool) assigns it, so it
    /// stays null until UpdateInfoPanel has run.
    /// </summary>
    private HUD_IdentifierTab       m_CurrentIdentifierTab;

    public TM_PlayerBoardData       PlayerBoardData { get; private set; }

    private string LocalizedYouText => LorvaTor.Localization.LocalizationInterface.GetLocalizedText("Board/tab_you");

    public void Initialize(TM_PlayerBoardData aPlayerData)
    {
        PlayerBoardData                 = aPlayerData;
        UpdateInfoPanel();
        SetColors();
        SetCorporationImage(aPlayerData.Corporation);
    }

    protected virtual bool ShowInfoPanel()
    {
        // With no board data yet, the tab falls back to the normal identifier.
        if (PlayerBoardData == null) return false;
        return BoardDataUtils.IsLocalHumanPlayer(PlayerBoardData);
    }
    protected virtual string GetInfoText()
    {
        return LocalizedYouText;
    }
    protected virtual Color GetInfoTextColor()
    {
        // Taken from the game's current player rather than from PlayerBoardData, so the text
        // colour can differ from this tab's own player colour.
        return GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition(GameManager.Instance.Game.GameInfo.CurrentPlayer.PlayerColor).HighlightColor;
    }

    protected void UpdateInfoPanel()
    {
        bool            showInfoPanel = ShowInfoPanel();

        if (showInfoPanel)
        {
            m_YouText.text = GetInfoText();
            m_YouText.color = GetInfoTextColor();
        }
        ShowInfoPanel(showInfoPanel);
    }

    private void ShowInfoPanel(bool aShow)
    {
        m_PlayerTabIdentifier.gameObject.SetActive(aShow);
        m_NormalTabIdentifier.gameObject.SetActive(!aShow);

        m_CurrentIdentifierTab = aShow ? m_PlayerTabIdentifier : m_NormalTabIdentifier;
    }

    protected void SetColors()
    {
        if (PlayerBoardData == null) return;
        // Both variants get the player's colour, so a later switch between them shows the right
        // colour without recolouring.
        m_PlayerTabIdentifier.SetColors(PlayerBoardData.PlayerColor);
        m_NormalTabIdentifier.SetColors(PlayerBoardData.PlayerColor);
    }

    protected void SetCorporationImage(ECorporationType aCorporationType)
    {
        m_Corporation.sprite = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(aCorporationType).PlayerTabIcon;
    }

    public void SetValue(int aValue)
    {
        m_Value.text = aValue.ToString();
    }
}
