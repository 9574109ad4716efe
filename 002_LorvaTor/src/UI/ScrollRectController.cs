/*
 * Start caches the ScrollRect, launches an endless coroutine that wakes every
 * VeclocityCheckInterval seconds and stops any enabled axis whose velocity is small but not zero,
 * then hands the ScrollRect to the ScrollRectSettings asset. The settings asset is optional: both
 * the coroutine and ApplySettings skip their work while it or the ScrollRect is null, and the
 * coroutine keeps running, so assigning the asset later takes effect at the next tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollRectController : MonoBehaviour
    {
        //! VeclocityCheckInterval for stopping small velocity of ScrollRect. This affects ScrollRectSettings.MinScrollVelocity
        public static float VeclocityCheckInterval = 0.3f;

        public ScrollRectSettings ScrollRectSettings;
        ScrollRect m_scrollRect;
        IEnumerator m_scrollVelocityCheck;

        // Use this for initialization
        void Start()
        {
            m_scrollRect = GetComponent<ScrollRect>();
            // The interval is passed in once here, so changing VeclocityCheckInterval later does
            // not affect a check that is already running.
            m_scrollVelocityCheck = CheckScrollVelocity(VeclocityCheckInterval);
            StartCoroutine(m_scrollVelocityCheck);
            ApplySettings();
        }

        IEnumerator CheckScrollVelocity(float interval)
        {
            while (true)
            {
                yield return new WaitForSeconds(interval);

                if (m_scrollRect == null || ScrollRectSettings == null)
                continue;

                // With m_MinScrollVelocity at 7, a vertical velocity of -3 gives 3, inside the
                // open range from 0 to 7, so y is zeroed; -12 or exactly 0 is left alone.
                Vector2 absVelocity = new Vector2(Mathf.Abs(m_scrollRect.velocity.x), Mathf.Abs(m_scrollRect.velocity.y));

                if (m_scrollRect.vertical && (absVelocity.y > 0 && absVelocity.y < ScrollRectSettings.m_MinScrollVelocity))
                {
                    m_scrollRect.velocity = new Vector2(m_scrollRect.velocity.x, 0f);
                }

                if (m_scrollRect.horizontal && (absVelocity.x > 0 && absVelocity.x < ScrollRectSettings.m_MinScrollVelocity))
                {
                    m_scrollRect.velocity = new Vector2(0f, m_scrollRect.velocity.y);
                }
            }
        }

        public void ApplySettings()
        {
            if (m_scrollRect == null)
                return;

            if (ScrollRectSettings == null)
                return;

            ScrollRectSettings.Apply(m_scrollRect);
        }
    }
}
