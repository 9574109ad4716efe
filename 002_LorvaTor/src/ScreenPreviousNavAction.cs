/// <summary>
/// Attribute values for the previous screen navigation action attribute
/// </summary>
public static class ScreenPreviousNavAction
{
	/// <summary>
	/// Values for ScreenDisplayAttributes.SCREEN_PREVIOUS_NAV_ACTION; all the other constants start
	/// with click_.
	/// </summary>
	public const string AUTOMATIC = "automatic";
	public const string CLICK_IMAGE = "click_image";
	public const string CLICK_TILE = "click_tile";
	public const string CLICK_LEARN_MORE = "click_learn_more";
	public const string CLICK_PLAY_NOW = "click_play_now";
	public const string CLICK_BOARD_GAME = "click_board_game";
	public const string CLICK_BACK = "click_back";
	/// <summary>
	/// These four match the MoreGamesFilters names Featured, Gamer, Family and Board, one per
	/// filter.
	/// </summary>
	public const string CLICK_FILTER_FEATURED = "click_filter_featured";
	public const string CLICK_FILTER_GAMER = "click_filter_gamer";
	public const string CLICK_FILTER_FAMILY = "click_filter_family";
	public const string CLICK_FILTER_BOARD = "click_filter_board";
}
