/// <summary>
/// Attribute names for the screen display event
/// </summary>
public static class ScreenDisplayAttributes
{
	public const string SCREEN_PREVIOUS = "screen_previous";
	public const string SCREEN_CURRENT = "screen_current";
	public const string SCREEN_COUNT = "screen_count";
	/// <summary>
	/// Takes a ScreenContexts value.
	/// </summary>
	public const string CONTEXT = "context";
	/// <summary>
	/// Takes a ScreenPreviousNavAction value.
	/// </summary>
	public const string SCREEN_PREVIOUS_NAV_ACTION = "screen_previous_nav_action";
	public const string TIME_SCREEN_PREVIOUS_SEC = "time_screen_previous_sec";
}
