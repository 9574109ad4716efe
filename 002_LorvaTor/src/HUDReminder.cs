/*
 * Whenever the object is enabled, shows the reminder image only if the subclass reports a pending
 * reminder.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class HUDReminder : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Reminder image to enable/disable.")]
    private Image m_ReminderSprite;

    protected abstract bool HasReminder();

    private void OnEnable()
    {
        m_ReminderSprite.enabled = HasReminder();
    }
}
