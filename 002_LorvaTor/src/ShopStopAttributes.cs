/// <summary>
/// Attribute names for the shop stop event
/// </summary>
public static class ShopStopAttributes
{
	/// <summary>
	/// Pairs with time_active_sec, the same key used by the lobby and match stop events.
	/// </summary>
	public const string DID_PURCHASE = "did_purchase";
	public const string TIME_ACTIVE_SEC = "time_active_sec";
}
