/// <summary>
/// Attribute values for the product type attribute
/// </summary>
public static class ProductType
{
	/// <summary>
	/// These literals are the recorded values; editing one changes what gets stored.
	/// </summary>
	public const string DIGITAL = "digital";
	public const string BOARDGAME = "boardgame";
}
