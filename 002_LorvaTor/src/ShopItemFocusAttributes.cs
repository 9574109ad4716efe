/// <summary>
/// Attribute names for the shop item focus event
/// </summary>
public static class ShopItemFocusAttributes
{
	/// <summary>
	/// ITEM_PRICE and ITEM_CURRENCY form a pair, as do TRANSACTION_PRICE and TRANSACTION_CURRENCY
	/// further down.
	/// </summary>
	public const string ITEM_ID = "item_id";
	public const string ITEM_PRICE = "item_price";
	public const string ITEM_CURRENCY = "item_currency";
	public const string ITEM_QUANTITY = "item_quantity";
	public const string ITEM_VIEW = "item_view";
	public const string ITEM_PURCHASE = "item_purchase";
	public const string ITEM_PURCHASE_CONFIRMED_USER = "item_purchase_confirmed_user";
	public const string ITEM_PURCHASE_CONFIRMED_FIRST_PARTY = "item_purcahse_confirmed_first_party";
	/// <summary>
	/// Each transaction has two identifier keys, one for the backend and one for the first party.
	/// </summary>
	public const string TRANSACTION_BACKEND_ID = "transaction_backend_id";
	public const string TRANSACTION_FIRST_PARTY_ID = "transaction_first_party_id";
	public const string TRANSACTION_PRICE = "transaction_price";
	public const string TRANSACTION_CURRENCY = "transaction_currency";
	/// <summary>
	/// These three keys sit outside the item and transaction groups above.
	/// </summary>
	public const string PURCHASES_OUTSIDE_SHOP = "purchases_outside_shop";
	public const string IS_PAYER = "is_payer";
	public const string IS_DEFAULT_ITEM = "is_default_item";
}
