/// <summary>
/// Groups the game, data set, HUD screen, a player and that player's board data into one object.
/// </summary>
public class PlayerTabInitInfo
{
    public TM_Game Game;
    public TM_GameDataSet GameDataSet;
    public HUDScreen HUDScreen;
    public TM_Player Player;
    public TM_PlayerBoardData PlayerBoardData;
}
