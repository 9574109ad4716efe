/// <summary>
/// Attribute values for the setting attribute
/// </summary>
public static class SettingTypes
{
	/// <summary>
	/// Values for SettingChangeAttributes.SETTING, whose old and new values go in VALUE_OLD and
	/// VALUE_NEW.
	/// </summary>
	public const string LANGUAGE = "language";
	public const string MUSIC = "music";
	public const string SOUND = "sound";
	/// <summary>
	/// The string sent is confirmation_pop_up, with an extra underscore.
	/// </summary>
	public const string CONFIRMATION_POPUP = "confirmation_pop_up";
	public const string AUTOMATIC_END_TURN = "automatic_end_turn";
	public const string PLANET_MOTION = "planet_motion";
	public const string ANIMATION_SPEED = "animation_speed";
}
