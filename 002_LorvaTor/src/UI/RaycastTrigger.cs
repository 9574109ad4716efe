/*
 * A Button subclass with nothing added; requiring RaycastBlocker attaches a Graphic beside it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    [RequireComponent(typeof(RaycastBlocker))]
    [AddComponentMenu("UI/Raycast Trigger (invisible Button)")]
    public class RaycastTrigger : UnityEngine.UI.Button
    {
    }
}
