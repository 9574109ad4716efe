/*
 * Unity singleton that starts the OneSignal push SDK when the object wakes. Awake runs the builder
 * chain with the app id and Google project number from the inspector and registers the opened and
 * received handlers. It also subscribes to IdsAvailable, so the static PushToken is filled
 * asynchronously whenever the SDK reports a token. Until then PushToken stays null. SetTag
 * attaches the given user string to this device under the "user_tag" key.
 */
using LorvaTor;
using System;
using System.Text;
using UnityEngine;

public class OneSignalManager : MonoSingleton<OneSignalManager>
{
    [Header("OneSignal Authentication Information")]
    [SerializeField]
    private string OneSignalAppId;

    [SerializeField]
    private string OneSignalGoogleProjectNumber;

    [Tooltip("The iOS bundle id configured for this One Signal App Id. Safeguard to prevent OneSignal initialization if app's bundle ID does not match this bundle ID (iOS only).")]
    [SerializeField]
    private string IOSBundleId;

    public static byte[] PushToken
    {
        get;
        private set;
    }

    protected override void Awake()
    {
        base.Awake();
        // StartInit begins the builder, the two handlers are attached, and EndInit completes
        // initialisation. The handlers must be attached before EndInit.
        OneSignal.StartInit(this.OneSignalAppId, this.OneSignalGoogleProjectNumber).HandleNotificationOpened(new OneSignal.NotificationOpened(OneSignalManager.HandleNotificationOpened)).HandleNotificationReceived(new OneSignal.NotificationReceived(OneSignalManager.HandleNotificationReceived)).EndInit();
        OneSignal.IdsAvailable(delegate(string userId, string pushToken)
        {
            Debug.Log("OneSignalManager::Awake new push token " + pushToken);
            // The token string is stored as its UTF-8 bytes, not decoded from hex.
            OneSignalManager.PushToken = OneSignalManager.PushTokenStringToBytes(pushToken);
        });
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    public void SetTag(string aUser)
    {
        OneSignal.SendTag("user_tag", aUser);
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult aResult)
    {
    }

    private static void HandleNotificationReceived(OSNotification aResult)
    {
    }

    private static byte[] PushTokenStringToBytes(string aPushToken)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(aPushToken);
        return bytes;
    }

    /// <summary>
    /// Decodes two hex characters per byte. "0aff" gives {0x0A, 0xFF}.
    /// </summary>
    private static byte[] HexStringToByteArray(string aHexString)
    {
        int length = aHexString.Length;
        byte[] array = new byte[length / 2];
        for (int i = 0; i < length; i += 2)
        {
            array[i / 2] = Convert.ToByte(aHexString.Substring(i, 2), 16);
        }
        return array;
    }
}
