/// <summary>
/// Match state values
/// </summary>
internal enum MatchState
{
	HasSymbol = 1,
	HasMatch = 2,
	/// <summary>
	/// 3 is HasSymbol (1) combined with HasMatch (2): 1 | 2 = 3.
	/// </summary>
	HasSymbolAndMatch = 3
}
