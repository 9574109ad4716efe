/*
 * Styles one player's header tab. Initialize picks one of two background images and activates only
 * that one. It then colors that image with the main color, and the detail image and label with the
 * highlight color. Finally it shows the corporation icon from the data set.
 */
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerResultTab : MonoBehaviour
{
    public Image BackgroundOpponent;
    public Image BackgroundPlayer;
    public Image Detail;
    public Image Corporation;
    public TextMeshProUGUI YouLabel;

    /// <summary>
    /// Set in Initialize before SetColors reads it, so SetColors relies on Initialize running
    /// first.
    /// </summary>
    private Image m_Background;
    private PlayerColorDefinition m_Color;

    public void Initialize(PlayerScoreData aPlayerScoreData, PlayerColorDefinition aColor)
    {
        var playerData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerScoreData.PlayerLocalId);
        m_Color = aColor;
        bool isLocalPlayer = aPlayerScoreData.PlayerLocalId == MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId;
        bool isHotSeatOn = false;

        if (isLocalPlayer && isHotSeatOn)
        {
            BackgroundOpponent.gameObject.SetActive(false);
            BackgroundPlayer.gameObject.SetActive(true);
            m_Background = BackgroundPlayer;
        }
        else
        {
            BackgroundOpponent.gameObject.SetActive(true);
            BackgroundPlayer.gameObject.SetActive(false);
            m_Background = BackgroundOpponent;
        }
        
        SetColors();
        SetCorporationImage(playerData.Corporation);
    }

    private void SetColors()
    {
        m_Background.color = m_Color.MainColor;
        Detail.color = m_Color.HighlightColor;
        YouLabel.color = m_Color.HighlightColor;
    }

    private void SetCorporationImage(ECorporationType aCorporationType)
    {
        // The icon is the PlayerTabIcon of the data set entry for the player's corporation.
        Corporation.sprite = MonoSingleton<GameManager>.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(aCorporationType).PlayerTabIcon;
    }
}
