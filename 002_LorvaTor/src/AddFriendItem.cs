/*
 * Row for one friend in the add-friend list. Init, called by the game-creation screen, stores the
 * player and shows its name and avatar. A click hands the player's DowPlayer to that screen's
 * AddOnlinePlayer.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using LorvaTor.EltaVio;
using LorvaTor;

public class AddFriendItem : MonoBehaviour
{
    [SerializeField] private Image Avatar = null;
    [SerializeField] private TextMeshProUGUI m_NameText = null;

    private GameCreationScreen m_Parent;
    private Player m_Player;

    public Player GetPlayer { get { return m_Player; } }

    public void Init( GameCreationScreen aGameCreationScreen, Player aPlayer )
    {
        m_Player = aPlayer;
        m_NameText.text = m_Player.Name;
        m_Parent = aGameCreationScreen;
        Avatar.sprite = m_Player.Avatar;
    }

    public void OnAddFriendClick()
    {
        m_Parent.AddOnlinePlayer(m_Player.DowPlayer);
    }
}
