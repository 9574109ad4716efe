namespace RentaBex.CrossPromo.Plugin.Domain
{
	/// <summary>
	/// More games filter.
	/// </summary>
	public enum MoreGamesFilters
	{
		/// <summary>
		/// No filter is selected.
		/// </summary>
		None = -1,
		/// <summary>
		/// The "Featured" filter is selected.
		/// </summary>
		Featured,
		/// <summary>
		/// The "Gamer" filter is selected.
		/// </summary>
		Gamer,
		/// <summary>
		/// The "Family" filter is selected.
		/// </summary>
		Family,
		/// <summary>
		/// The "Board" filter is selected.
		/// </summary>
		Board
	}
}
