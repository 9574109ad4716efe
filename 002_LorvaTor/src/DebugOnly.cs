using UnityEngine;

/// <summary>
/// Script to ensure a game object and its children won't be used outside of debug.
/// </summary>
public class DebugOnly : MonoBehaviour
{
    private void Awake()
    {
        // Outside a debug build the object is removed as soon as it wakes, so it is never used.
        if (!Debug.isDebugBuild)
            Destroy(gameObject);
    }
}
