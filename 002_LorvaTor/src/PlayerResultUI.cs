/*
 * Groups a player's three result views. Initialize resolves the player color once from board data,
 * passes it to the tab, the score row and the race bar, and starts in the race state. SetState
 * shows the race bar in both the race and reorder states, and the score row only on the
 * scoreboard.
 */
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;


public class PlayerResultUI : MonoBehaviour
{
    public PlayerResultTab PlayerTab;
    public PlayerResultScore PlayerScore;
    public PlayerResultHorseRace HorseRace;

    private PlayerScoreData m_ScoreData;

    public void Initialize(PlayerScoreData aPlayerScoreData)
    {
        m_ScoreData = aPlayerScoreData;
        var playerData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerScoreData.PlayerLocalId);
        var color = MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorDefinition(playerData.PlayerColor);

        PlayerTab.Initialize(aPlayerScoreData, color);
        PlayerScore.Initialize(aPlayerScoreData, color);
        HorseRace.Initialize(aPlayerScoreData, color);
        // Instant, so the row is in the race state at setup without a fade.
        SetState(EPlayerResultState.HorseRace, EScoreType.TerraFormingScore, true);
    }

    public void SetState(EPlayerResultState aState, EScoreType aType, bool aInstant = false)
    {
        HorseRace.Show(aState == EPlayerResultState.HorseRace || aState == EPlayerResultState.ReorderPlayers, aInstant);
        PlayerScore.Show(aState == EPlayerResultState.ScoreBoard, aInstant);
    }

    public override string ToString()
    {
        return "PlayerResultUI::" + MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(m_ScoreData.PlayerLocalId).PlayerColor;
    }
}
