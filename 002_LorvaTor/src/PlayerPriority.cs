/// <summary>
/// Matchmaking priorities of a game configuration; a found game of higher priority than the
/// created one is joined. The created ones draw 1 to 99999, so Lowest yields to all of them.
/// </summary>
public static class PlayerPriority
{
	public const int Lowest = 0;
}
