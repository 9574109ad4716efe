/*
 * Builds one leaderboard tab per player. When a milestone or award tooltip is shown, it fills each
 * tab with that player's progress and reorders the tabs from highest to lowest; other action types
 * hide the leaderboard. PlayerLeaderboardTabInfo keeps each tab with its last progress value for
 * sorting.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerLeaderboardTabInfo
{
    public BasePlayerTab LeaderboardTab;
    /// <summary>
    /// Progress last written by SetLeaderboardValues; used as the sort key.
    /// </summary>
    public int Value;
}

public class PlayerLeaderboardTabs : MonoBehaviour
{
    [SerializeField]
    private BasePlayerTab m_LeaderboardTabPrefab;
    [SerializeField]
    private Transform m_LeaderboardTabContainer;

    private List<PlayerLeaderboardTabInfo> m_LeaderboardTabs = new List<PlayerLeaderboardTabInfo>();
    private bool m_IsInfoSet;

    void Awake()
    {
        TM_Game game = GameManager.Instance.Game;
        TM_GameInfo gameInfo = game.GameInfo;

        // Tabs are created once, in the generation player order current at Awake, each starting at
        // value 0.
        List<int> order = gameInfo.GenerationPlayerOrder;

        foreach (int ID in order)
        {
            TM_PlayerBoardData data = game.GameData.GetPlayerBoardData(ID);
            TM_Player player = gameInfo.GetPlayerWithLocalId(ID);

            BasePlayerTab tab = Instantiate(m_LeaderboardTabPrefab, m_LeaderboardTabContainer);
            tab.Initialize(data);
            PlayerLeaderboardTabInfo tabInfo = new PlayerLeaderboardTabInfo
            {
                LeaderboardTab = tab,
                Value = 0
            };

            m_LeaderboardTabs.Add(tabInfo);
        }
    }

    public void SetLeaderboardInfo(EActionType aActionType, int aElementType)
    {
        switch (aActionType)
        {
            case EActionType.StandardProject:
                m_LeaderboardTabContainer.gameObject.SetActive(false);
                break;
            case EActionType.Milestone:
            case EActionType.Award:
                m_LeaderboardTabContainer.gameObject.SetActive(true);
                SetLeaderboardValues(aActionType, aElementType);
                SortLeaderboardTabs();
                break;
            default:
                m_LeaderboardTabContainer.gameObject.SetActive(false);
                break;
        }

        m_IsInfoSet = true;
    }

    private void SetLeaderboardValues(EActionType aActionType, int aElementType)
    {
        foreach (PlayerLeaderboardTabInfo info in m_LeaderboardTabs)
        {
            // Progress is looked up by the local ID held in the tab's board data.
            int playerID = info.LeaderboardTab.PlayerBoardData.PlayerLocalID;
            int progressValue = AchievementHandler.GetProgressValue(aActionType, aElementType, playerID);

            info.LeaderboardTab.SetValue(progressValue);
            info.Value = progressValue;
        }
    }

    /// <summary>
    /// Sorts descending by comparing b to a; static, so one delegate is shared by all instances.
    /// </summary>
    private static System.Comparison<PlayerLeaderboardTabInfo> comparer = (a, b) => { return b.Value.CompareTo(a.Value); };

    private void SortLeaderboardTabs()
    {
        m_LeaderboardTabs.Sort(comparer);

        // Sibling order follows list order, so values 3, 7, 5 are shown as 7, 5, 3. List.Sort is
        // not stable, so tied players may swap places.
        for (int i = 0; i < m_LeaderboardTabs.Count; ++i)
        {
            m_LeaderboardTabs[i].LeaderboardTab.transform.SetSiblingIndex(i);
        }
    }
}
