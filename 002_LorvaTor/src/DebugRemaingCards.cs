using LorvaTor;
using TMPro;
using UnityEngine;

/// <summary>
/// A debug script to display the amount of remaining cards in the deck.
/// </summary>
public class DebugRemaingCards : MonoBehaviour
{
    [SerializeField, Tooltip("A debug text to display the amount of remaining cards in the deck.")] private TextMeshProUGUI m_Text;

    private void OnEnable()
    {
        // Refreshes as soon as the object is shown, before the first Update.
        UpdateText();
    }
    private void Update()
    {
        UpdateText();
    }

    /// <summary>
    /// Refresh the debug text.
    /// </summary>
    public void UpdateText()
    {
        // Nothing is shown while no game exists.
        TM_Game game = MonoSingleton<GameManager>.Instance.Game;

        if (null == game)
        {
            return;
        }

        // Rewritten every frame.
        m_Text.text = string.Format("Cards in deck : {0}", game.GameData.ActionCardsDeck.Count);
    }
}
