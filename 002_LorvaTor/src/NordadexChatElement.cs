/*
 * Chat list entry that writes a given message into its Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class NordadexChatElement : MonoBehaviour
{
    // Components
    public Text TextField;

    public void SetText(string aText)
    {
        TextField.text = aText;
    }
}
