using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A script to click on a button.
/// </summary>
public class ButtonClicker : MonoBehaviour
{
    /// <summary>
    /// Simulate a click on a button.
    /// </summary>
    /// <param name="aButton">Button to click on it.</param>
    public void ClickButton(Button aButton)
    {
        // Matches a real click: inactive or non-interactable buttons are ignored.
        if (!aButton.gameObject.activeInHierarchy || !aButton.IsInteractable())
        {
            return;
        }
        aButton.onClick.Invoke();
    }
}
