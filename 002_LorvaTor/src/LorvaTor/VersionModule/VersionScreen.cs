/*
 * Shows a Version in a TextMeshPro label and keeps the label current by listening to that
 * Version's OnVersionChanged event.
 */
using UnityEngine;
using TMPro;

namespace LorvaTor.VersionModule
{
    public class VersionScreen : MonoBehaviour
    {
        public TextMeshProUGUI VersionText;

        private Version m_Version;

        public void SetVersion(Version aVersion)
        {
            if (aVersion == null)
                return;

            OnVersionChanged(aVersion);
        }

        public void SetVersionText(string aVersionStr)
        {
            VersionText.text = aVersionStr;
        }

        /// <summary>
        /// This is also the event handler itself: unsubscribing before subscribing keeps a single
        /// subscription even when the same Version raises the event, and a previously shown Version
        /// stops updating the label.
        /// </summary>
        private void OnVersionChanged(Version aNewVersion)
        {
            if (m_Version != null)
                m_Version.OnVersionChanged -= OnVersionChanged;

            m_Version = aNewVersion;
            m_Version.OnVersionChanged += OnVersionChanged;

            SetVersionText(m_Version.GetVersionStr());
        }
    }
}
