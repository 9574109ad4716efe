/*
 * List entry for one player that refreshes the name, presence color and avatar from its Player
 * every frame, so changes appear without explicit update calls.
 */
using LorvaTor;
using LorvaTor.EltaVio;
using UnityEngine;
using UnityEngine.UI;

public class NordadexPlayerElement : GenericListElement
{
    // Components
    public Text TextField;
    public Image AvatarImage;

    private Player m_Player;

    public void SetInfo(object aInstance, string aMethod, object[] aParams, Player aPlayer)
    {
        base.SetInfo(aInstance, aMethod, aParams);
        // Update dereferences m_Player every frame, so SetInfo must run before the element is
        // active.
        m_Player = aPlayer;
    }

    public override void SetSelected(bool aSelected)
    {
        TextField.color = aSelected ? Color.yellow : Color.black;
        base.SetSelected(aSelected);
    }

    private void Update()
    {
        // Guards against the frame where the Text component is already destroyed but this script
        // still runs.
        if (TextField.IsDestroyed())
        {
            return; // Object already destroyed
        }

        // Update text
        TextField.text = m_Player.DowPlayer.name;
        // Presence values outside these three cases keep whatever color was set before, including
        // the selection color.
        switch (m_Player.Presence)
        {
            case EPlayerPresence.InGame:
                TextField.color = Color.blue;
                break;
            case EPlayerPresence.Present:
                TextField.color = Color.green;
                break;
            case EPlayerPresence.Absent:
                TextField.color = Color.red;
                break;
        }

        AvatarImage.sprite = m_Player.Avatar;
    }
}
