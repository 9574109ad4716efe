/*
 * Game statuses in lowercase, counting from reserved at 0 to scheduled at 4.
 */
namespace TorsaNix.RestApi
{
	public enum GameStatus
	{
		reserved = 0,
		ended,
		disconnected,
		proposed,
		scheduled
	}
}
