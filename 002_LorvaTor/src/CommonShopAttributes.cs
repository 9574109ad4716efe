/// <summary>
/// Holds the single key for the shop session id attribute.
/// </summary>
public static class CommonShopAttributes
{
    public const string SHOP_SESSION_ID = "shop_session_id";
}
