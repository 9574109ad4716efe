/*
 * Shows the black overlay screen on first use and caches it statically, then toggles it and moves
 * it last among its siblings so it draws above them.
 */
using UnityEngine;
using LorvaTor.ScreenModule;

public class BlackOverlayScreen : BaseScreen
{
    private static BlackOverlayScreen m_Self = null;

    public static void SetActive(bool aActive)
    {
        if (m_Self == null)
        {
            m_Self = ScreenManager.Instance.ShowScreen(EScreen.BlackOverlay, string.Empty, null) as BlackOverlayScreen;
        }

        m_Self.gameObject.SetActive(aActive);
        m_Self.transform.SetAsLastSibling();
    }
}
