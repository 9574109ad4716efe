/*
 * Shows or hides a panel by toggling its GameObject's active state.
 */
using UnityEngine;

public class TogglePanel : MonoBehaviour
{
    public virtual void ShowPanel(bool aValue)
    {
        gameObject.SetActive(aValue);
    }
}
