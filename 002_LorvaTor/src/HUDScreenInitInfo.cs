/// <summary>
/// Bundles a TM_Game with a TM_GameDataSet so both pass as one value.
/// </summary>
public class HUDScreenInitInfo {
	public TM_Game Game;
	public TM_GameDataSet GameDataSet;
}
