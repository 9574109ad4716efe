/// <summary>
/// Type and screen values for cross-promotion. more_games, interstitial and banner have identical
/// text in both classes, so only the key they sit under tells a type from a screen.
/// </summary>
public static class CrossPromoType
{
    public const string MORE_GAMES = "more_games";
    public const string INTERSTITIAL = "interstitial";
    public const string BANNER = "banner";
}

public static class CrossPromoScreen
{
    public const string MORE_GAMES = "more_games";
    public const string GAME_DETAIL = "game_detail";
    public const string ZOOM_IMAGE = "zoom_image";
    public const string INTERSTITIAL = "interstitial";
    public const string BANNER = "banner";
    public const string INGAME = "ingame";
}
