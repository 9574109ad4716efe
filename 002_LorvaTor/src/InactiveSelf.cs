using UnityEngine;

/// <summary>
/// A script to disable itself.
/// </summary>
public class InactiveSelf : MonoBehaviour
{
    /// <summary>
    /// Disable the game object this script is attached to.
    /// </summary>
    public void SetInactive(bool aValue)
    {
        // The argument is inverted: true hides the object.
        gameObject.SetActive(!aValue);
    }
}
