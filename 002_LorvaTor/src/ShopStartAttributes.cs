/// <summary>
/// Attribute names for the shop start event
/// </summary>
public static class ShopStartAttributes
{
	/// <summary>
	/// The only shop start attribute; it records where the shop was opened from.
	/// </summary>
	public const string ENTRY_POINT = "entry_point";
}
