/*
 * Computes end-of-game scores for every player and the local player's rank.
 * CalculateAllPlayersScore first fills an award table for each purchased award, then builds one
 * PlayerScoreData per player by summing terraforming rating, city adjacency, greeneries,
 * milestones, awards outside solo mode and card victory points. The award table is a field shared
 * between those two steps, so it is rebuilt before any player is scored. GetPlayerScores and
 * GetMyRank read results through a CachedValue wrapping CalculateAllPlayersScore, and scoring also
 * activates two achievements for non-opponent players.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LorvaTor;
using LorvaTor.AchievementModule;
using Eppy;

public class ScoreManager
{
    private TM_GameData                                                                   m_GameData;
    private TM_GameInfo                                                                   m_GameInfo;
    private CachedValue<List<PlayerScoreData>>                                            m_CachedPlayerScores;
    /// <summary>
    /// Award points keyed by (award type, player local ID); recreated by
    /// CalculatePurchasedAwardsScore on every full calculation and read by GetAwardScore.
    /// </summary>
    private Dictionary<KeyValuePair<EAwardType, int>, int>                                m_AwardPlayerScores;

    private const int POINT_PER_GREENERY = 1;

    public ScoreManager(TM_Game aGame)
    {
        m_GameData = aGame.GameData;
        m_GameInfo = aGame.GameInfo;

        // The cache is handed the calculation method itself, so scores are produced through
        // GetSetValue rather than in this constructor.
        m_CachedPlayerScores = new CachedValue<List<PlayerScoreData>>(CalculateAllPlayersScore);
    }

    public List<PlayerScoreData> GetPlayerScores()
    {
        return m_CachedPlayerScores.GetSetValue();
    }

    public int GetMyRank()
    {
        List<Tuple<int, int>>   scores              = new List<Tuple<int, int>>();
        List<PlayerScoreData>   playerScores        = GetPlayerScores();

        for (int i = 0; i < playerScores.Count; i++)
        {
            var playerScore = playerScores[i];
            scores.Add(new Tuple<int, int>(playerScore.PlayerLocalId, playerScore.FinalScore));
        }

        // Sorting high to low lets a single pass assign dense ranks: equal scores share a rank and
        // the next distinct score takes the following number, e.g. 30, 30, 25 become ranks 1, 1,
        // 2.
        scores = scores.OrderByDescending(x => x.Item2).ToList();

        int previousPoints  = 0;
        int ranking         = 0;
        for (int i = 0; i < scores.Count; i++)
        {
            if (scores[i].Item2 != previousPoints)
                ranking = ranking + 1;

            previousPoints      = scores[i].Item2;
            // Item2 is overwritten in place, turning the score entry into its rank, while
            // previousPoints keeps the score for the next comparison.
            scores[i].Item2     = ranking;
        }

        for (int i = 0; i < scores.Count; i++)
        {
            Tuple<int, int> score = scores[i];
            if (score.Item1 == m_GameInfo.GetMyPlayerLocalId())
                return score.Item2;
        }

        // -1 means the local player's ID was not among the scored players.
        return -1;
    }

    private int GetAwardScore(EAwardType aAwardType, int aPlayerLocalID)
    {
        KeyValuePair<EAwardType, int> key = new KeyValuePair<EAwardType, int>(aAwardType, aPlayerLocalID);

        // A missing key means the award was not purchased, so it counts as zero.
        if (!m_AwardPlayerScores.ContainsKey(key))
            return 0;

        return m_AwardPlayerScores[key];
    }

    public List<PlayerScoreData> CalculateAllPlayersScore()
    {
        List<PlayerScoreData> playerScoreDatas                          = new List<PlayerScoreData>(m_GameData.PlayerBoardData.Keys.Count);
        IEnumerable<int> playerIDs                                      = m_GameData.PlayerBoardData.Keys;

        // Must run before the loop below, since CalculatePlayerScore reads award points through
        // GetAwardScore.
        CalculatePurchasedAwardsScore(playerIDs, m_GameData.AwardsData);

        foreach (var playerData in m_GameData.PlayerBoardData)
        {
            PlayerScoreData playerScore         = CalculatePlayerScore(playerData.Value);
            playerScoreDatas.Add(playerScore);
        }

        return playerScoreDatas;
    }

    private void CalculatePurchasedAwardsScore(IEnumerable<int> aPlayerIDs, TM_AwardsData aAwardsData)
    {
        int                 purchasesCount      = BitMaskHelper.GetBinaryValueAmount(aAwardsData.PurchasedAchievements);
        int                 playersCount        = aPlayerIDs.Count();
        // Sized for one entry per purchased award per player, e.g. 3 purchased awards and 4
        // players reserve 12 entries.
        m_AwardPlayerScores                     = new Dictionary<KeyValuePair<EAwardType, int>, int>(purchasesCount * playersCount);

        // Each award type taken from the purchased mask gets its standings computed across all
        // players.
        BitMaskHelper.ForEachValidFlags<EAwardType>(aAwardsData.PurchasedAchievements, awardType => { CalculateAwardPlayerScores(awardType, aAwardsData, aPlayerIDs); } );
    }

    private PlayerScoreData CalculatePlayerScore(TM_PlayerBoardData aPlayerBoardData)
    {
        LorvaTor.LoggerModule.Logger.Log("CalculatePlayerScore of player : " + aPlayerBoardData.PlayerLocalID, Color.green);
        PlayerScoreData         playerScore     = new PlayerScoreData(aPlayerBoardData.PlayerLocalID);
        playerScore.TerraFormingScore           = aPlayerBoardData.TerraformingRating;
        // The running total starts at the terraforming rating and each section below adds to it,
        // e.g. rating 20, cities 3, greeneries 2, milestones 5, awards 5 and cards 10 end at 45.
        int                     runningScore    = aPlayerBoardData.TerraformingRating;
        TM_GameBoardData        gameBoardData   = m_GameData.BoardData;

        // Cities score: Greeneries around
        int                     citiesScore     = CalculateCitiesScore(aPlayerBoardData.PlayerLocalID, playerScore, gameBoardData);

        runningScore += citiesScore;

        // Greenery score : 1 pt per greenery
        int                     greeneryScore   = CalculateGreeneriesScore(aPlayerBoardData.PlayerLocalID, playerScore, gameBoardData);

        runningScore += greeneryScore;

        // Milestone score
        int                     milestoneScore  = 0;

        foreach (Tuple<EMilestoneType, int> milestone in m_GameData.MilestonesData.GetAchievements())
        {
            if (milestone == null)
                continue;

            // Only milestones claimed by this player count, each worth the same ScoreValue; null
            // entries and None types are skipped.
            if (milestone.Item2 == aPlayerBoardData.PlayerLocalID && milestone.Item1 != EMilestoneType.None)
            {
                milestoneScore += m_GameData.MilestonesData.ScoreValue;
                playerScore.MilestonesScore.Add(new Tuple<EMilestoneType, int>(milestone.Item1, m_GameData.MilestonesData.ScoreValue));
            }
        }

        runningScore += milestoneScore;

        // Award score
        if (!m_GameInfo.IsSoloModeGame())
        {
            int                 awardScore      = 0;
            int                 totalScore      = 0;
            // Every defined award type except None gets an entry in AwardsScore, including
            // unpurchased ones, which record zero.
            System.Array        awardTypes      = System.Enum.GetValues(typeof(EAwardType));

            for (int i = 0; i < awardTypes.Length; i++)
            {
                EAwardType      awardType       = (EAwardType)awardTypes.GetValue(i);

                if (awardType == EAwardType.None)
                    continue;

                awardScore                      = GetAwardScore(awardType, aPlayerBoardData.PlayerLocalID);
                totalScore                      += awardScore;
                playerScore.AwardsScore.Add(new Tuple<EAwardType, int>(awardType, awardScore));
            }

            runningScore += totalScore;
        }

        // Three award entries worth exactly 5 points each unlock this achievement for a
        // non-opponent player.
        if (!m_GameInfo.GetPlayerWithLocalId(aPlayerBoardData.PlayerLocalID).IsOpponent() && playerScore.AwardsScore.Count(award => award.Item2 == 5) == 3)
            AchievementManager.Instance.ActivateAchievement(EAchievementList.BiggestReward);

        // Cards PP score
        int                     cardsPPScore    = aPlayerBoardData.VictoryPointBank.CalculateVictoryPoints(true);

        // Card victory points are stored separately and added last; 15 or more also unlocks an
        // achievement for a non-opponent player.
        playerScore.VictoryPoints               = cardsPPScore;
        runningScore                            += cardsPPScore;
        playerScore.FinalScore                  = runningScore;

        if (!m_GameInfo.GetPlayerWithLocalId(aPlayerBoardData.PlayerLocalID).IsOpponent() && cardsPPScore >= 15)
            AchievementManager.Instance.ActivateAchievement(EAchievementList.WinnerWinnerTerraformer);

        return playerScore;
    }

    private int CalculateCitiesScore(int aPlayerID, PlayerScoreData aScoreData, TM_GameBoardData aBoardData)
    {
        int cityScore = 0;

        List<TM_GridSlotTileData>   placedCityGridSlots = aBoardData.GetPlacedTiles(GridTileTypeHelper.CityTileTypes, aPlayerID);

        for (int i = 0; i < placedCityGridSlots.Count; i++)
        {
            int                     tileID                  = placedCityGridSlots[i].TileID;
            // Counts greenery slots within range 1 of each of the player's city tiles; no owner is
            // passed, so the count is not limited to this player's greeneries. A city with three
            // such neighbours adds 3 and is recorded as (tileID, 3).
            List<TM_GridSlotTileData>
                                    GreeneriesAroundGridSlots   = aBoardData.GetTileSlotsInRange(tileID, EGridTileType.Greenery, 1, true);

            int localCityScore                  = GreeneriesAroundGridSlots.Count;
            cityScore                           += localCityScore;
            aScoreData.CitiesScore.Add(new Tuple<int, int>(tileID, localCityScore));
        }

        return cityScore;
    }

    private int CalculateGreeneriesScore(int aPlayerID, PlayerScoreData aScoreData, TM_GameBoardData aBoardData)
    {
        int greeneriesScore = 0;

        List<TM_GridSlotTileData>   placedGreeneryGridSlots = aBoardData.GetPlacedTiles(EGridTileType.Greenery, aPlayerID);

        for (int i = 0; i < placedGreeneryGridSlots.Count; i++)
        {
            // Each placed greenery is worth POINT_PER_GREENERY, so four greeneries give 4.
            greeneriesScore                     += POINT_PER_GREENERY;
            aScoreData.GreeneriesScore.Add(new Tuple<int, int>(placedGreeneryGridSlots[i].TileID, POINT_PER_GREENERY));
        }

        return greeneriesScore;
    }

    private void CalculateAwardPlayerScores(EAwardType aAwardType, TM_AwardsData aAwardsData, IEnumerable<int> aPlayerIDs)
    {
        if (aAwardType == EAwardType.None)
            return;

        int                 playersCount    = aPlayerIDs.Count();
        List<Tuple<int, int>>
                            playerScores    = new List<Tuple<int, int>>(playersCount);
        int                 firstScore      = int.MinValue;
        int                 secondScore     = int.MinValue;
        bool                hasTie          = true;

        // One pass tracks the highest and second-highest distinct values. A new maximum pushes the
        // old one down to second and resets hasTie to true, while matching the maximum sets hasTie
        // to false, meaning first place is shared.
        for (int i = 0; i < playersCount; i++)
        {
            int             playerID        = aPlayerIDs.ElementAt(i);
            int             playerScore     = AchievementHandler.GetPlayerAwardProgressValue(aAwardType, playerID);

            if (playerScore > firstScore)
            {
                hasTie                      = true;
                secondScore                 = firstScore;
                firstScore                  = playerScore;
            }
            else if (playerScore == firstScore)
            {
                hasTie                      = false;
            }
            else if (playerScore > secondScore)
            {
                secondScore                 = playerScore;
            }

            Tuple<int, int> playerScoreTuple    = new Tuple<int, int>(playerID, playerScore);
            playerScores.Add(playerScoreTuple);
        }

        // First place goes to every player at the top value. Second place is paid only with more
        // than two players and no shared first place: 5, 3, 3 pays first to one and second to both
        // 3s, while 5, 5, 3 pays first to two players and nothing to the 3.
        for (int i = 0; i < playerScores.Count; i++)
        {
                                        var playerScore                 = playerScores[i];
            int                         awardScoreValue                 = 0;

            if (playerScore.Item2 == firstScore)
            {
                awardScoreValue                                         = aAwardsData.FirstScoreValue;
            }
            else if (playersCount > 2 && hasTie && playerScore.Item2 == secondScore)
            {
                awardScoreValue                                         = aAwardsData.SecondScoreValue;
            }

            var                         awardKey                        = new KeyValuePair<EAwardType, int>(aAwardType, playerScore.Item1);

            // Every player gets an entry for this award, zero when unplaced, so GetAwardScore
            // finds purchased awards for all players.
            m_AwardPlayerScores.Add(awardKey, awardScoreValue);
        }
    }
}
