/*
 * Runs the end-of-match results. InitInfo takes the players' scores, hides the game HUD, spawns
 * one result row per player, computes dense ranks and reports them to the server connection. Start
 * then drives three steps in order: horse race, reorder animation, scoreboard. Each step's
 * completion callback moves to the next one. Sorting happens in place on the shared row list, so
 * HorseRace and Scoreboard see the same ordered entries, with winners flagged before the reorder.
 */
using System;
using System.Collections.Generic;
using RentaBex.Common.Plugin.Utils;
using TorsaNix.Utils;
using DG.Tweening;
using Eppy;
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using UnityEngine;
using LorvaTor.AchievementModule;
using System.Linq;
using LorvaTor.LoggerModule;

public class ResultScreen: BaseScreen
{
    #region Variables
    [Header("Sections")] public HorseRace HorseRace;
    public Scoreboard Scoreboard;

    [Header("Players Tabs")] public Transform ResultContainer;
    public PlayerResultUI PlayerResultPrefab;

    public Action OnScoreBoardShown;


    private List<PlayerScoreData> m_scorePerPlayers;
    /// <summary>
    /// Pairs each spawned row with its score data. ReorderPlayers sorts this same list instance in
    /// place, and it is the list handed to HorseRace and Scoreboard.
    /// </summary>
    private List<Eppy.Tuple<PlayerResultUI,PlayerScoreData>> m_PlayerList;
    private EPlayerResultState m_State;
    /// <summary>
    /// Pairs of player local id and a value. The value first holds the final score and, after the
    /// ranking pass in InitInfo, holds the rank.
    /// </summary>
    private List<RentaBex.Common.Plugin.Utils.Tuple<int, int>> m_RankByPlayerLocalId;
    #endregion

    #region Public Access
    public EPlayerResultState State { get { return m_State; } }
    #endregion

    #region Mono Callbacks
    /// <summary>
    /// The HorseRace step sorts m_PlayerList and reads its first entry, so InitInfo must have
    /// filled the list before this runs.
    /// </summary>
    void Start()
    {
      SetState(EPlayerResultState.HorseRace);
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// aInitInfo must be a List&lt;PlayerScoreData&gt;, because the direct cast fails on any other
    /// type. maxScore starts at 0, so HorseRace never receives a negative maximum.
    /// </summary>
    public override void InitInfo(object aInitInfo = null)
    {
        m_scorePerPlayers = (List<PlayerScoreData>) aInitInfo;
        MonoSingleton<GameManager>.Instance.Game.HUD.HideScreen();

        m_PlayerList = new List<Eppy.Tuple<PlayerResultUI, PlayerScoreData>>();
        PlayerResultUI playerLineUI;
        int maxScore = 0;

        for (int i= 0; i < m_scorePerPlayers.Count; ++i)
        {
            PlayerScoreData data = m_scorePerPlayers[i];
            playerLineUI = Instantiate(PlayerResultPrefab, ResultContainer);
            playerLineUI.Initialize(data);

            Eppy.Tuple<PlayerResultUI,PlayerScoreData > tupple = new Eppy.Tuple<PlayerResultUI, PlayerScoreData>(playerLineUI, data);
            m_PlayerList.Add(tupple);

            //Calcul max score
            if(data.FinalScore > maxScore)
                maxScore = data.FinalScore;
        }

        HorseRace.Initialize(m_PlayerList, maxScore);

        m_RankByPlayerLocalId = new List<RentaBex.Common.Plugin.Utils.Tuple<int, int>>();
        for(int i = 0; i < m_scorePerPlayers.Count; i++)
        {
          m_RankByPlayerLocalId.Add(new RentaBex.Common.Plugin.Utils.Tuple<int, int>(m_scorePerPlayers[i].PlayerLocalId, m_scorePerPlayers[i].FinalScore));
        }
        // Dense ranking after a descending sort: equal scores share a rank, and the next distinct
        // score takes the next number. For example, scores 50, 50, 40 become ranks 1, 1, 2.
        // OrderByDescending is stable, so tied players keep their input order.
        m_RankByPlayerLocalId = m_RankByPlayerLocalId.OrderByDescending(x => x.Item2).ToList();
        int previousRank = 0;
        int rank = 0;
        for(int i = 0; i < m_RankByPlayerLocalId.Count; i++)
        {
          if(m_RankByPlayerLocalId[i].Item2 != previousRank)
            rank++;
          previousRank = m_RankByPlayerLocalId[i].Item2;
          m_RankByPlayerLocalId[i].Item2 = rank;
        }
        // The ranks are reported as soon as results are initialized, before any animation plays.
        TM_NordadexManager.Instance.ServerConnection.GameOver(m_RankByPlayerLocalId);
        base.InitInfo(aInitInfo);
    }

    /// <summary>
    /// Setting the current state again does nothing. Otherwise the matching section is shown and
    /// its entry is started with the callback that advances the sequence. m_State changes only
    /// after the switch.
    /// </summary>
    private void SetState(EPlayerResultState aState)
    {
        if (m_State == aState)
            return;

        LorvaTor.LoggerModule.Logger.Log("Set Result Screen State to : " + aState, ELogType.EndGame);

        switch (aState)
        {
            case EPlayerResultState.HorseRace:
                HorseRace.gameObject.SetActive(true);
                Scoreboard.gameObject.SetActive(false);
                // ReorderPlayers sorts the rows and flags winners here, so the later reorder step
                // animates the final order.
                HorseRace.Enter(OnHorseRaceEnded);
                HorseRace.SetOrderedList(ReorderPlayers());
                break;

            case EPlayerResultState.ReorderPlayers:
                HorseRace.gameObject.SetActive(true);
                Scoreboard.gameObject.SetActive(false);
                HorseRace.Reorder(OnPlayerReordered);
                break;

            case EPlayerResultState.ScoreBoard:
                HorseRace.gameObject.SetActive(false);
                Scoreboard.gameObject.SetActive(true);
                Scoreboard.Enter(m_PlayerList, OnScoreboardShown);
                break;
        }

        m_State = aState;
    }
    #endregion

    #region Callbacks
    private void OnHorseRaceEnded()
    {
        SetState(EPlayerResultState.ReorderPlayers);
    }

    private void OnPlayerReordered()
    {
        SetState(EPlayerResultState.ScoreBoard);
    }

    /// <summary>
    /// Analytics are skipped while the tutorial is active, but the achievement check still runs.
    /// </summary>
    private void OnScoreboardShown()
    {
        OnScoreBoardShown?.Invoke();

        if(!TM_TutorialManager.Instance.IsTutorialActive())
        {
          MonoSingleton<TM_AmplitudeManager>.Instance.LogMatchStopEvent("match_completed", GetMyPlayerResult().ToString(), GetMyPlayerRank(), GetMatchScoreData());
          MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent("match_completed");
        }

        RecordWinForAchievement();
    }
    #endregion

    #region Private & Protected
    public List<Eppy.Tuple<PlayerResultUI, PlayerScoreData>> ReorderPlayers()
    {
        //SORT
        m_PlayerList.Sort(SortPlayers);
        SetWinners();

        return m_PlayerList;
    }

    /// <summary>
    /// The first entry after sorting always wins. Each following entry also wins while it ties on
    /// final score and has no fewer MegaCredits. For example, scores 60, 60, 55 with 10, 10, 20
    /// credits make the first two winners. At least one entry is required.
    /// </summary>
    private void SetWinners()
    {
      TM_GameData gameData = MonoSingleton<GameManager>.Instance.Game.GameData;

      Eppy.Tuple<PlayerResultUI, PlayerScoreData> best = m_PlayerList[0];
      best.Item2.IsWinner = true;
      int finalScore = best.Item2.FinalScore;

      int nbMC = gameData.GetPlayerBoardData(best.Item2.PlayerLocalId).ResourceBank[EResourceType.MegaCredit].Quantity;

      for (int i=1; i<m_PlayerList.Count; i++)
      {
        Eppy.Tuple<PlayerResultUI, PlayerScoreData> next = m_PlayerList[i];

        if (finalScore > next.Item2.FinalScore) //Can't be same score in next indexes
          break;

        int nextNbMC = gameData.GetPlayerBoardData(next.Item2.PlayerLocalId).ResourceBank[EResourceType.MegaCredit].Quantity;

        if (nbMC > nextNbMC)  //No more same score and/or same MC
          break;
        
        //Both win
        {
          next.Item2.IsWinner = true;
        } 
      }

    }

    /// <summary>
    /// Orders by final score descending, then by MegaCredits descending. A tie on score flags both
    /// entries with HasEquality as a side effect of sorting. Comparing an entry with itself returns
    /// 0 first, so that case sets no flag.
    /// </summary>
    private int SortPlayers(Eppy.Tuple<PlayerResultUI, PlayerScoreData> a, Eppy.Tuple<PlayerResultUI, PlayerScoreData>b)
    {
        if (a == b)
            return 0;

        if (a.Item2.FinalScore > b.Item2.FinalScore)
          return -1;
        
        if (a.Item2.FinalScore < b.Item2.FinalScore)
          return 1;

        //EQUALITY POINTS => Compare MegaCredits
        a.Item2.HasEquality = true;
        b.Item2.HasEquality = true;

        TM_PlayerBoardData boardA = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(a.Item2.PlayerLocalId);
        TM_PlayerBoardData boardB = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(b.Item2.PlayerLocalId);

        if (boardA.ResourceBank.MegaCredits.Quantity > boardB.ResourceBank.MegaCredits.Quantity)
          return -1;

        if (boardA.ResourceBank.MegaCredits.Quantity < boardB.ResourceBank.MegaCredits.Quantity)
          return 1;

        return 0;
    }

    /// <summary>
    /// Asks for confirmation. Only the yes callback runs, and it removes the local save before
    /// quitting the game.
    /// </summary>
    public void OnDone()
    {
      GenericPopupInfo info = new GenericPopupInfo();
      info.YesButtonCallback = () => {
        MonoSingleton<SaveGameManager>.Instance.RemoveLocalGame(MonoSingleton<GameManager>.Instance.Game.GameInfo.LocalGameSave);
        MonoSingleton<GameManager>.Instance.Game.QuitGame();
      };

      GenericPopup.Show(EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText("Popup/LeaveGameConfirm"), info);
    }

    private PlayerScoreData GetMatchScoreData()
    {
      int myPlayerLocalId = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetMyPlayerLocalId();
      return m_scorePerPlayers.Find(p => p.PlayerLocalId == myPlayerLocalId);
    }

    private void RecordWinForAchievement()
    {
      if(GetMyPlayerResult() == EPlayerResult.Victory)
      {
        if(MonoSingleton<GameManager>.Instance.Game.GameInfo.IsOnline)
          MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementList.TeamEffort);
        else if(MonoSingleton<GameManager>.Instance.Game.GameInfo.IsSoloModeGame())
          MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementList.Terraformer);
      }
    }

    /// <summary>
    /// Solo games are judged by the last-turn condition. Otherwise the player at index 0 of the
    /// sorted list decides the result. This means ReorderPlayers must already have run, and with
    /// tied winners only index 0 counts.
    /// </summary>
    private EPlayerResult GetMyPlayerResult()
    {
      TM_Game game = MonoSingleton<GameManager>.Instance.Game;
      TM_GameInfo info = game.GameInfo;
      if(info.IsSoloModeGame())
      {
        StandardLastTurnCondition condition = game.GetCondition<StandardLastTurnCondition>();
        return condition.IsSatisfied() ? EPlayerResult.Victory : EPlayerResult.Defeat;
      }
      else
      {
        int playerLocalIdWithBestScore = m_PlayerList[0].Item2.PlayerLocalId;
        TM_Player player = info.GetPlayerWithLocalId(playerLocalIdWithBestScore);
        return player.IsOpponent() ? EPlayerResult.Defeat : EPlayerResult.Victory;
      }
    }

    /// <summary>
    /// Reads the rank that the InitInfo ranking pass wrote for the local player.
    /// </summary>
    private int GetMyPlayerRank()
    {
      int myPlayerLocalId = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetMyPlayerLocalId();
      var tuple = m_RankByPlayerLocalId.Find(p => p.Item1 == myPlayerLocalId);
      return tuple.Item2;
    }
    #endregion
}
