using UnityEngine;

namespace UI
{
    //! Attach this component in the same gameObject of a UI element that you don't want to receive events from its Panning Parent (i.e. ScrollView)
    [AddComponentMenu("UI/Raycast Blocker")]
    public class RaycastBlocker : UnityEngine.UI.Graphic
    {
    }
}
