/*
 * Data classes shaped like a leaderboard REST response. A response wraps data, which wraps a
 * leaderboard holding its id, game, period, total and an array of ranked players.
 */
using System;

namespace RentaBex.Common.Plugin.Network
{
    [Serializable]
    public class RestAPIUser
    {
        public string user_id;
        public string login_name;
        public string country;
        public string email_valid;
        public string language;
        public string time_zone;
        public string posted_msg_count;
        public string last_post_id;
        public string validated;
        public string avatar;
        public string zipcode;
        public string birthday;
        public string email;
        public string gender;
        public string coppa;
        public string name;
        public string join_date_ts;
        public string join_date;
        public string join_date_cet;
        public string last_visit_ts;
        public string last_visit;
        public string last_visit_cet;
    }

    [Serializable]
    public class RestAPILeaderboardResponse
    {
        public RestAPILeaderboardResponseData data;
        public bool                           error;
        /// <summary>
        /// Here status is an int, while the rank leaderboard response uses a string.
        /// </summary>
        public int                            status;
    }

    [Serializable]
    public class RestAPILeaderboardData
    {
        public string id;
        public string game;
        public string period;
        public int    total;

        public RestAPILeaderboardPlayer[] players;
    }

    public class RestAPILeaderboardResponseData
    {
        public RestAPILeaderboardData leaderboard;
    }

    public class RestAPILeaderboardPlayer
    {
        public int    rank;
        public int    id;
        public int    score;
        public string context;
        /// <summary>
        /// name and avatar are ints here, not text.
        /// </summary>
        public int    name;
        public int    avatar;
        public int    when;
    }
}
