/// <summary>
/// Holds one stash of game data, player ID, event index and RNG service; Consume returns it once
/// and clears it.
/// </summary>
public class StashGameDataService
{
	public class StashedGameData
	{
		public int GameStateEventIndex;
		public TM_GameData GameData;
		public int PlayerID;
		public RandomGeneratorService RNGService;
	}
	
	public StashedGameData CurrentStash;

	public StashedGameData Consume()
	{
		StashedGameData stash = CurrentStash;
		CurrentStash = null;
		return stash;
	}
}
