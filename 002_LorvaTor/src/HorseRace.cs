/*
 * Drives the end-game score race: each player's bar grows category by category, following
 * AnimationOrder, then the winner title appears, and later the rows slide into their final
 * ranking. Initialize copies the players and applies the first scoring category instantly. Enter
 * then starts a chain of AnimateType coroutines that consume the rest of AnimationOrder, and
 * WaitForLastAnim fires the race callback. SetOrderedList must run before the race ends and before
 * Reorder, because ShowWinner reads m_Winners and Reorder reads m_ReorderedList. Categories in
 * which nobody scored are skipped, and AnimationOrder is emptied in place as the race plays.
 */
using Action = System.Action;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Eppy;
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.Localization;
using LorvaTor.LoggerModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Logger = LorvaTor.LoggerModule.Logger;

public class HorseRace : MonoBehaviour
{
    [Header("Title")]
    [SerializeField]
    protected TextMeshProUGUI TxtWinnerTitle;
    [SerializeField]
    private TextMeshProUGUI TxtCategory;
    [SerializeField]
    private Image Icon;

    [Header("Layout")]
    [SerializeField]
    private VerticalLayoutGroup PlayersContainer;
    [SerializeField]
    private ContentSizeFitter ContentFitter;
    [SerializeField]
    protected RectTransform CategoryLayoutGroup;

    [Header("Animation Specifics")]
    [SerializeField]
    private List<EScoreType> AnimationOrder;
    [SerializeField]
    private float AnimationDuration;
    [SerializeField]
    private float AnimationInterval;
    [SerializeField]
    private float AnimationDelay;
    [SerializeField]
    private Ease RaceEasing;

    /// <summary>
    /// Rows in display order; it starts as a copy of the caller's list and is replaced by
    /// m_ReorderedList in Reorder.
    /// </summary>
    private List<Tuple<PlayerResultUI, PlayerScoreData>> m_Players;
    public List<Tuple<PlayerResultUI, PlayerScoreData>> m_ReorderedList;
    /// <summary>
    /// Filled by SetOrderedList with the rows whose score data has IsWinner, in m_Players order; it
    /// can be empty, as in solo games.
    /// </summary>
    protected List<Tuple<PlayerResultUI, PlayerScoreData>> m_Winners;
    private Action m_RaceCallback;
    private Action m_ReorderCallback;

    public System.Action<EScoreType> OnStartAnimationType;

    public void Initialize(List<Tuple<PlayerResultUI, PlayerScoreData>> aPlayers, int aHighestScore)
    {
        // A copy, so changes the caller later makes to its own list do not alter the race order.
        m_Players = new List<Tuple<PlayerResultUI, PlayerScoreData>>(aPlayers);

        // The first scoring category is consumed here and applied with zero duration, so Enter
        // starts animating from the next one.
        var scoreType = GetNextType();

        SetCategory(scoreType);

        foreach (var player in m_Players)
        {
            player.Item1.HorseRace.SetHighestScore(aHighestScore);
            player.Item1.HorseRace.Grow(scoreType, 0, Ease.Linear);
        }

        // Kept invisible until ShowWinner fades the title in.
        TxtWinnerTitle.GetComponent<CanvasGroup>().alpha = 0;
    }

    public void Enter(Action aCallback)
    {
        m_RaceCallback = aCallback;
        StartCoroutine(AnimateType(GetNextType()));
    }

    IEnumerator AnimateType(EScoreType aScoreType)
    {
        if (OnStartAnimationType != null)
            OnStartAnimationType(aScoreType);

        Logger.Log("Horse Race Animate Type : " + aScoreType, ELogType.EndGame);

        yield return new WaitForSeconds(AnimationDelay);

        // Holds the race in place while the game is paused, checking once per frame.
        while (MonoSingleton<GameManager>.Instance.Game.GameFlow.IsPaused)
        {
            yield return new WaitForEndOfFrame();
        }

        // Staggered start: row i begins growing after AnimationInterval * i seconds.
        for (int i = 0; i < m_Players.Count; ++i)
        {
            StartCoroutine(AnimatePlayers(m_Players[i].Item1, aScoreType, i));
        }

        SetCategory(aScoreType);

        // Waits until the last row should be done: with duration 1, interval 0.2 and four players
        // this is 1.8 s, while the last row starts at 0.6 s and ends at 1.6 s.
        yield return new WaitForSeconds(AnimationDuration + AnimationInterval * m_Players.Count);

        // Recursion continues while categories remain. If all the remaining ones are scoreless,
        // GetNextType drains them and returns FinalScore, so the next pass only shows the total
        // label before the winner.
        if (AnimationOrder.Count > 0)
        {
            StartCoroutine(AnimateType(GetNextType()));
        }
        else if (AnimationOrder.Count <= 0)//Enter Player state
        {
            ShowWinner();
            StartCoroutine(WaitForLastAnim());
        }
    }

    IEnumerator AnimatePlayers(PlayerResultUI aPlayer, EScoreType aScoreType, int aIndex)
    {
        Logger.Log("Horse Race Animate Player : " + aPlayer, ELogType.EndGame);

        yield return new WaitForSeconds(AnimationInterval * aIndex);

        // A FinalScore pass adds nothing, so the bars keep their accumulated values and only the
        // category label changes.
        if (aScoreType != EScoreType.FinalScore)
        {
            aPlayer.HorseRace.Grow(aScoreType, AnimationDuration, RaceEasing);
        }
        
    }

    /// <summary>
    /// Pops the front of AnimationOrder and returns it if any player has a positive score in it;
    /// otherwise it recurses to the next. For example, the order [Awards, Cities] with nobody
    /// scoring awards returns Cities and leaves the list empty. Once the list is empty, it returns
    /// FinalScore.
    /// </summary>
    private EScoreType GetNextType()
    {
        if (AnimationOrder.Count <= 0)//Enter Player state
        {
            return EScoreType.FinalScore;
        }

        var scoreType = AnimationOrder[0];
        AnimationOrder.RemoveAt(0);

        //Skip score progression if 0 points for all players
        var hasScoring = false;

        foreach (var player in m_Players)
        {
            if (player.Item2.GetScorePerType(scoreType) > 0)
            {
                hasScoring = true;
                break;
            }
        }

        if (!hasScoring)
            return GetNextType();

        return scoreType;
    }

    /// <summary>
    /// Must be called after Initialize, since it reads m_Players; winners come from the current
    /// rows, not from the reordered list.
    /// </summary>
    public void SetOrderedList(List<Tuple<PlayerResultUI, PlayerScoreData>> aReorderedList)
    {
        m_ReorderedList = aReorderedList;
        m_Winners = new List<Tuple<PlayerResultUI, PlayerScoreData>>();
        for (int i = 0; i < m_Players.Count; ++i)
        {
            if (m_Players[i].Item2.IsWinner)
            {
                m_Winners.Add(m_Players[i]);
            }
        }
    }

    /// <summary>
    /// Virtual so subclasses can style the title further after the text is set.
    /// </summary>
    protected virtual void ShowWinner()
    {
        TxtWinnerTitle.GetComponent<CanvasGroup>().DOFade(1, AnimationInterval);

        var tGame = MonoSingleton<GameManager>.Instance.Game;
        if (tGame.GameInfo.IsSoloModeGame())
        {
            var standardCondition = tGame.GetCondition<StandardLastTurnCondition>();
            // In solo games the title depends only on whether the standard last-turn condition is
            // met; m_Winners is not used.
            var keyString1 = (standardCondition.IsSatisfied()) ? "EndGame/SoloModeWinText" : "EndGame/SoloModeLoseText";
            TxtWinnerTitle.text = LocalizationInterface.GetLocalizedText(keyString1);
        }
        else
        {
            var winnerText = string.Empty;

            var data = tGame.GameData;

            // One winner uses the single-winner format. Several winners have their localized color
            // names joined, for example "A, B", and then inserted into the multiple-winner format.
            if (m_Winners.Count == 1)
            {
                var playerLocalId = m_Winners[0].Item2.PlayerLocalId;
                var playerBoardData = data.GetPlayerBoardData(playerLocalId);
                winnerText = MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorDefinition(playerBoardData.PlayerColor).GetLocalizedName(false);
                winnerText = string.Format(LocalizationInterface.GetLocalizedText("EndGame/WinnerTitle"), winnerText);
            }
            else
            {
                for (int i = 0; i < m_Winners.Count; i++)
                {
                    if (i > 0)
                    {
                        winnerText += ", ";
                    }

                    var playerLocalId = m_Winners[i].Item2.PlayerLocalId;
                    var playerBoardData = data.GetPlayerBoardData(playerLocalId);
                    winnerText += MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorDefinition(playerBoardData.PlayerColor).GetLocalizedName(false);
                }

                winnerText = string.Format(LocalizationInterface.GetLocalizedText("EndGame/WinnerTitle_Multiple"), winnerText);
            }

            TxtWinnerTitle.text = winnerText;
        }
    }

    /// <summary>
    /// Waits one more full pass length after ShowWinner, then fires the callback once and clears it
    /// so it cannot fire twice.
    /// </summary>
    IEnumerator WaitForLastAnim()
    {
        yield return new WaitForSeconds(AnimationDuration + (AnimationInterval * m_Players.Count));

        if(m_RaceCallback != null)
            m_RaceCallback();

        m_RaceCallback = null;
    }

    public void Reorder(Action aCallback)
    {
        m_ReorderCallback = aCallback;
        // The layout group and fitter are turned off so they do not override the tweened
        // positions.
        ContentFitter.enabled = false;
        PlayersContainer.enabled = false;

        var positions = new List<Vector2>();

        // Captures the slot positions in the old order before the list is swapped.
        for (int i = 0; i < m_Players.Count; ++i)
        {
            positions.Add((m_Players[i].Item1.transform as RectTransform).anchoredPosition);
            m_Players[i].Item1.HorseRace.HideReward();
        }

        // The reordered list needs at least as many rows as positions were captured; row i of the
        // new order tweens to the old slot i, staggered like the race.
        m_Players = m_ReorderedList;
        for (int i = 0; i < m_Players.Count; ++i)
        {
            (m_Players[i].Item1.transform as RectTransform).DOAnchorPos(positions[i], AnimationDuration).SetEase(RaceEasing).SetDelay(AnimationInterval * i);
            // Sibling order follows the new ranking, so re-enabling the layout later keeps each
            // row in the slot it tweened to.
            m_Players[i].Item1.transform.SetAsLastSibling();
        }

        StartCoroutine(WaitForReorderAnim());
    }

    /// <summary>
    /// After the slide, fills the top row of the new order and turns the layout back on. It then
    /// waits for the fill plus the row's FadeDuration and calls m_ReorderCallback, which must be
    /// non-null.
    /// </summary>
    IEnumerator WaitForReorderAnim()
    {
        yield return new WaitForSeconds(AnimationDuration + (AnimationInterval * m_Players.Count));

        m_Players[0].Item1.HorseRace.FillWithColor(AnimationDuration, RaceEasing);

        ContentFitter.enabled = true;
        PlayersContainer.enabled = true;

        yield return new WaitForSeconds(AnimationDuration + m_Players[0].Item1.HorseRace.FadeDuration);

        m_ReorderCallback();
    }

    private void SetCategory(EScoreType aCategory)
    {
        TxtCategory.text = LocalizationInterface.GetLocalizedText(GetCategoryTermId(aCategory));
        Icon.sprite = MonoSingleton<GameManager>.Instance.DataSet.ScreenResourceDataSet.GetScoreCategoryIcon(aCategory);
        Icon.SetNativeSize();
        // Rebuilds immediately so the category row fits the new text and the icon's native size in
        // the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(CategoryLayoutGroup);
    }

    private string GetCategoryTermId(EScoreType aCategory)
    {
        switch (aCategory)
        {
            case EScoreType.TerraFormingScore:
                return "EndGame/tr_long";
            case EScoreType.AwardsScore:
                return "EndGame/awards";
            case EScoreType.MilestonesScore:
                return "EndGame/milestones";
            case EScoreType.GreeneriesScore:
                return "EndGame/greenery";
            case EScoreType.CitiesScore:
                return "EndGame/city";
            case EScoreType.VictoryPoints:
                return "EndGame/vp_long";
            case EScoreType.FinalScore:
                return "EndGame/total";
        }

        return string.Empty;
    }
}
