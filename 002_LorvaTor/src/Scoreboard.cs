/*
 * Switches every player row to the score table, marks winners and ties, then calls the callback at
 * once without waiting for any fade.
 */
using Action = System.Action;
using System.Collections.Generic;
using Eppy;
using UnityEngine;

public class Scoreboard : MonoBehaviour
{
    private Action m_Callback;

    public void Enter(List<Tuple<PlayerResultUI, PlayerScoreData>> aPlayerResults, Action aCallback)
    {
        foreach (var playerResult in aPlayerResults)
        {
            playerResult.Item1.SetState(EPlayerResultState.ScoreBoard, EScoreType.FinalScore);

            if (playerResult.Item2.IsWinner)
            {
                playerResult.Item1.PlayerScore.ShowWinner();
            }
            if (playerResult.Item2.HasEquality)
            {
                playerResult.Item1.PlayerScore.ShowEquality(playerResult.Item2);
            }
        }

        m_Callback = aCallback;
        // Called synchronously right after the loop; aCallback must be non-null.
        m_Callback();
    }
}
