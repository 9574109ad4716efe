namespace LorvaTor.EltaVio
{
	/// <summary>Where a player is: away, at the table, or playing in the game.</summary>
	public enum EPlayerPresence
	{
		Absent,
		Present,
		InGame,
	}
}
