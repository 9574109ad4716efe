/*
 * String keys naming the attributes attached to cross-promotion analytics events.
 */
using UnityEngine;

public static class CrossPromoAttributes
{
    public const string CROSSPROMO_SESSION_ID = "crosspromo_session_id";
    public const string API_VERSION = "api_version";
    public const string CROSSPROMO_TYPE = "crosspromo_type";
    public const string IS_AUTOMATIC = "is_automatic";
    public const string TIME_ACTIVE_SEC = "time_active_sec";
    public const string MORE_GAME_CATEGORY = "more_game_category";
    public const string CLICKED_CROSSPROMO_TILE_SIZE = "clicked_crosspromo_tile_size";
    public const string CLICKED_CROSSPROMO_TILE_POSITION_XY = "clicked_crosspromo_tile_position_xy";
    /// <summary>
    /// Unlike the constants above, these three are mutable static fields, so they cannot serve as
    /// switch labels or attribute arguments.
    /// </summary>
    public static string PRODUCT_ID = "product_id";
    public static string PRODUCT_NAME = "product_name";
    public static string PRODUCT_TYPE = "product_type";
}
