/*
 * Decides whether to show the rating screen and handles the user's choice. Every path, whether
 * already rated, rate now, later or no thanks, ends by raising OnRatingPopupClosed, so listeners
 * can continue after the popup.
 */
using System;
using UnityEngine;

public static class RatingPopup
{
    public static string AndroidApplicationBundleId = "YOUR_ANDROID_BUNDLE_ID";
    public static string AppleApplicationId = "YOUR_APPLE_APP_ID";

    public const int BOOT_COUNT_REQUIRED = 5;
    public const int GAME_COUNT_REMINDER = 20;

    public static event Action OnRatingPopupClosed;

    public static void Show()
    {
        // When the user has already rated or declined, no screen is shown and the close event
        // fires at once.
        if (!ApplicationManager.Instance.Configuration.Settings.HasRated)
        {
            LorvaTor.ScreenModule.ScreenManager.Instance.ShowScreen(EScreen.RatingPopupScreen, string.Empty);
        }
        else
        {
            RaiseOnRatingPopupClosed();
        }
    }

    private static void OnIOSPopup(int aButtonIndex)
    {
        // Button indices 0, 1 and 2 map to rate now, later and no thanks; any other index does
        // nothing and raises no event.
        switch (aButtonIndex)
        {
            case 0:
                OnRateNow();
                break;
            case 1:
                OnLater();
                break;
            case 2:
                OnNoThanks();
                break;
        }
    }

    public static void OnRateNow()
    {
        Application.OpenURL("market://details?id=" + AndroidApplicationBundleId);
        ApplicationManager.Instance.Configuration.Settings.HasRated = true;
        ApplicationManager.Instance.SaveGameConfiguration(false);
        RaiseOnRatingPopupClosed();
    }

    /// <summary>
    /// HasRated is left unchanged, so Show will display the screen again next time.
    /// </summary>
    public static void OnLater()
    {
        RaiseOnRatingPopupClosed();
    }

    /// <summary>
    /// Records the refusal the same way as rating, so Show stops displaying the screen, but no
    /// store page is opened.
    /// </summary>
    public static void OnNoThanks()
    {
        ApplicationManager.Instance.Configuration.Settings.HasRated = true;
        ApplicationManager.Instance.SaveGameConfiguration(false);
        RaiseOnRatingPopupClosed();
    }

    private static void RaiseOnRatingPopupClosed()
    {
        // The null check avoids a NullReferenceException when nothing is subscribed.
        if (OnRatingPopupClosed != null)
        {
            OnRatingPopupClosed();
        }
    }
}
