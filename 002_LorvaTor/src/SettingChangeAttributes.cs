/// <summary>
/// Attribute names for the setting change event
/// </summary>
public static class SettingChangeAttributes
{
	/// <summary>
	/// Takes a SettingTypes value; value_old and value_new hold that setting's states.
	/// </summary>
	public const string SETTING = "setting";
	public const string VALUE_OLD = "value_old";
	public const string VALUE_NEW = "value_new";
}
