using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A simple script to update a button on demand.
/// </summary>
public class ChangeButtonOnClick : MonoBehaviour
{
    [SerializeField] private Button.ButtonClickedEvent m_OnClick;
    [SerializeField] private Button m_Button;

    /// <summary>
    /// Update m_Button with the event set in the inspector.
    /// </summary>
    public void ApplyChange()
    {
        // Replaces the whole click event, so listeners added to the button earlier are dropped.
        m_Button.onClick = m_OnClick;
    }
}
