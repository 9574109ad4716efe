/// <summary>
/// Notification permission values
/// </summary>
public enum OSNotificationPermission
{
	/// <summary>
	/// Zero is the default, so an unset permission reads as NotDetermined.
	/// </summary>
	NotDetermined = 0,
	Denied = 1,
	Authorized = 2
}
