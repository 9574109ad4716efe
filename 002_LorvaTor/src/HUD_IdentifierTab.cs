/*
 * Colours a player tab in one of two modes. SetColors tints the player-colour images and the
 * optional "You" label with the player's main colour, and gives each custom indicator its own
 * colour. SetDisabled paints all of them with one disabled colour. The highlight object is shown
 * or hidden independently of either mode.
 */
using UnityEngine;
using System.Collections.Generic;
using LorvaTor;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Serializable so image-and-colour pairs can be edited as a list in the inspector.
/// </summary>
[System.Serializable]
public class CustomColorIndicator
{
    public Image Image;
    public Color CustomColor;
}

public class HUD_IdentifierTab : MonoBehaviour
{
    [SerializeField]
    private Image PlayerTabHighlight;

    [SerializeField]
    private TextMeshProUGUI YouText;

    [Tooltip("Images provided will be changed to the player's color when the tab is \"enabled\"")]
    [SerializeField]
    private List<Image> m_PlayerColorIndicators;

    [Tooltip("Images provided will be changed to the custom color provided when the tab is \"enabled\"")]
    [SerializeField]
    private List<CustomColorIndicator> m_CustomColorIndicators;

    [Tooltip("Images provided in Player Color Indicators, and Custom Color Indicators will be changed to this color when the tab is \"disabled\"")]
    [SerializeField]
    private Color m_DisableColor;

    public void SetColors( EPlayerColor aPlayerColor )
    {
        // The colour definition comes from the game manager's colour bank for the given player
        // colour.
        PlayerColorDefinition playerColorDef = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition( aPlayerColor );
        foreach( Image img in m_PlayerColorIndicators )
        {
            img.color = playerColorDef.MainColor;
        }

        // Custom indicators ignore the player colour and always receive their own CustomColor in
        // enabled mode.
        foreach( CustomColorIndicator colUnit in m_CustomColorIndicators )
        {
            colUnit.Image.color = colUnit.CustomColor;
        }

        // YouText is optional; when unassigned, it is skipped in both modes.
        if( YouText != null )
        {
            YouText.color = playerColorDef.MainColor;
        }
    }

    public void SetDisabled()
    {
        foreach( Image img in m_PlayerColorIndicators )
        {
            img.color = m_DisableColor;
        }

        foreach( CustomColorIndicator colUnit in m_CustomColorIndicators )
        {
            colUnit.Image.color = m_DisableColor;
        }

        if( YouText != null )
        {
            YouText.color = m_DisableColor;
        }
    }

    public void SetHighlight( bool highlighted )
    {
        // The highlight toggles its GameObject rather than a colour, so it behaves the same
        // whether the tab is enabled or disabled.
        PlayerTabHighlight.gameObject.SetActive( highlighted );
    }
}
