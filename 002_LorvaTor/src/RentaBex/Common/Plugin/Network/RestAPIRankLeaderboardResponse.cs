/*
 * Data classes for a rank leaderboard response. Its data holds an array of ranked users with id,
 * name, games played, score, rank and karma, and status is a string.
 */
using System;

namespace RentaBex.Common.Plugin.Network
{
    [Serializable]
    public class RestAPIRankLeaderboardResponse
    {
        public RestAPIRankLeaderboardResponseData data;
        public bool                               error;
        public string                             status;
    }

    [Serializable]
    public class RestAPIRankLeaderboardResponseData
    {
        public RestAPIRankUser[] ranks;
    }

    [Serializable]
    public class RestAPIRankUser
    {
        public int    id;
        public string name;
        public int    nbGames;
        public int    score;
        public int    rank;
        public int    karma;
    }
}
