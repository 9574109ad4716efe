/*
 * Lowercase tags whose values 0 to 3 line up with MoreGamesFilters Featured to Board.
 */
namespace TorsaNix.RestApi
{
	public enum GameProductTag
	{
		featured = 0,
		gamer,
		family,
		board
	}
}
