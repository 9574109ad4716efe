/*
 * Shows one lobby slot, with the assigned player's name or [WAITING] when the slot has no player
 * or that player has no DowPlayer.
 */
using com.zenmerix;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LobbyPlayerUI : MonoBehaviour
{
    public Image ProfileImg;
    public TextMeshProUGUI TxtName;

    private TM_Player m_Player = null;

    public TM_Player GetPlayer()
    {
        return m_Player;
    }

    private void OnDestroy()
    {
    }

    public void Reset()
    {
        m_Player = null;
        UpdatePresence(null);
    }

    public void SetPlayer(TM_Player aPlayer)
    {
        m_Player = aPlayer;
        UpdatePresence(aPlayer != null ? aPlayer.DowPlayer : null);
    }

    public void PlayerJoinedLobby(TM_Player aPlayer)
    {
    }


    private void UpdatePresence(com.zenmerix.Player aDowPlayer)
    {
        bool eHasPlayer = true;

        if (m_Player == null || m_Player.DowPlayer == null)
        {
            eHasPlayer = false;
        }

        // Leaves the name unchanged when the given DowPlayer differs from the stored player's;
        // SetPlayer always passes the stored one, so it updates.
        if (eHasPlayer && aDowPlayer != m_Player.DowPlayer)
        {
            return;
        }

        TxtName.text = eHasPlayer ? aDowPlayer.name : "[WAITING]";
    }
}
