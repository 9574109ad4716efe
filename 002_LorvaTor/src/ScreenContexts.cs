/// <summary>
/// Attribute values for the screen context attribute
/// </summary>
public static class ScreenContexts
{
	/// <summary>
	/// Only two contexts exist: a screen is either ingame or outgame.
	/// </summary>
	public const string INGAME = "ingame";
	public const string OUTGAME = "outgame";
}
