/*
 * Asset holding a minimum scroll velocity and mouse-wheel sensitivity values; ScrollRectController
 * reads m_MinScrollVelocity directly in its periodic velocity check.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    [CreateAssetMenu(menuName = "Utils/ScrollRectSettings (for ScrollRectController)")]
    public class ScrollRectSettings : ScriptableObject
    {
        /// <summary>
        /// Compared with the absolute velocity of each enabled axis at every check; at the default
        /// 7, an axis moving at 5 is stopped.
        /// </summary>
        [Tooltip("Minimum absolute velocity of both axis of ScrollRect.velocity: will stop the scroll velocity when between this number and zero. This will effectively save some draw calls")]
        public float m_MinScrollVelocity = 7f;

        [Tooltip("ScrollRect.sensitivity for windows platforms")]
        public float m_MouseWheelSensitivity_Windows = 50;

        [Tooltip("ScrollRect.sensitivity for OSX mac platforms")]
        public float m_MouseWheelSensitivity_OSX = 1.7f;

        public void Apply(ScrollRect aScrollRect)
        {
            if (aScrollRect == null)
            {
                return;
            }
        }
    }
}
