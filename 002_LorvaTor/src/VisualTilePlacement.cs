using UnityEngine;

/// <summary>
/// Marker component: spawned tile prefabs are parented under it.
/// </summary>
public class VisualTilePlacement : MonoBehaviour
{
    // Empty as of now, just to target the parent to spawn the proper tile.
}
