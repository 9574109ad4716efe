/*
 * Fills one player's row of the final score table. Initialize tints the background with the
 * player's color at ColorTransparency alpha and writes each category total. ShowWinner sets the
 * winner label, and ShowEquality reveals the tie marker together with the player's MegaCredits
 * quantity. The label starts empty and the marker transparent, so a row that is never marked shows
 * neither.
 */
using Eppy;
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.LoggerModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Logger = LorvaTor.LoggerModule.Logger;

public class PlayerResultScore : BasePlayerResult
{
    [SerializeField]
    private Image Background;
    [SerializeField]
    private TextMeshProUGUI WinnerLabel;
    [SerializeField]
    private TextMeshProUGUI AwardsScore;
    [SerializeField]
    private TextMeshProUGUI MilestonesScore;
    [SerializeField]
    private TextMeshProUGUI TerraFormingScore;
    [SerializeField]
    private TextMeshProUGUI CitiesScore;
    [SerializeField]
    private TextMeshProUGUI GreeneriesScore;
    [SerializeField]
    private TextMeshProUGUI VictoryPoints;
    [SerializeField]
    private TextMeshProUGUI FinalScore;

    [Header("Equality")]
    [SerializeField]
    private CanvasGroup EqualityIcon;
    [SerializeField]
    private TextMeshProUGUI Txt_McValue;

    [SerializeField]
    private float ColorTransparency = 0.5f;

    private void Awake()
    {
        // Hidden at startup; only ShowEquality makes it visible.
        EqualityIcon.alpha = 0;
    }

    public void Initialize(PlayerScoreData aPlayerScoreData, PlayerColorDefinition aColor)
    {
        gameObject.SetActive(true);
        Background.color = new Color(aColor.MainColor.r, aColor.MainColor.g, aColor.MainColor.b, ColorTransparency);
        // Cleared so a reused row does not keep a winner label from an earlier result.
        WinnerLabel.text = string.Empty;

        AwardsScore.text = aPlayerScoreData.GetScorePerType(EScoreType.AwardsScore).ToString();
        MilestonesScore.text = aPlayerScoreData.GetScorePerType(EScoreType.MilestonesScore).ToString();
        TerraFormingScore.text = aPlayerScoreData.GetScorePerType(EScoreType.TerraFormingScore).ToString();
        CitiesScore.text = aPlayerScoreData.GetScorePerType(EScoreType.CitiesScore).ToString();
        GreeneriesScore.text = aPlayerScoreData.GetScorePerType(EScoreType.GreeneriesScore).ToString();
        VictoryPoints.text = aPlayerScoreData.GetScorePerType(EScoreType.VictoryPoints).ToString();
        // The total is the stored FinalScore field, not a sum of the categories written above.
        FinalScore.text = aPlayerScoreData.GetScorePerType(EScoreType.FinalScore).ToString();
    }

    public void ShowWinner()
    {
        var tGame = MonoSingleton<GameManager>.Instance.Game;
        // In solo games the label is set only when the standard last-turn condition is satisfied;
        // otherwise it stays empty. In other modes it is always set, and the caller decides which
        // rows are winners.
        if (tGame.GameInfo.IsSoloModeGame())
        {
            var standardCondition = tGame.GetCondition<StandardLastTurnCondition>();
            if (standardCondition.IsSatisfied())
            {
                WinnerLabel.text = LocalizationInterface.GetLocalizedText("EndGame/winner");
            }
        }
        else
        {
            WinnerLabel.text = LocalizationInterface.GetLocalizedText("EndGame/winner");
        }
    }

    public void ShowEquality(PlayerScoreData aPlayerScoreData)
    {
        Logger.Log(MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerScoreData.PlayerLocalId).PlayerColor + " : " + aPlayerScoreData.HasEquality, ELogType.EndGame);
        // The log line is written for every call, but the marker and value only change when
        // HasEquality is true.
        if (aPlayerScoreData.HasEquality)
        {
            EqualityIcon.alpha = 1;
            Txt_McValue.text = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerScoreData.PlayerLocalId).ResourceBank.MegaCredits.Quantity.ToString();
        }
    }
}
