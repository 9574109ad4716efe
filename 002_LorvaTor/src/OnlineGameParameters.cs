/*
 * Holds the settings of an online game and the fixed choices the settings can take. The
 * IGameDetails constructor fills the name, timeout, karma and rank fields from a server game
 * configuration and derives the ranked and karma flags; every other field keeps its initializer
 * value. AllowedTimes pairs a display label with a duration in seconds. GetTimeString and
 * GetTimeInt read that table by position, while GetTimeStringFromValue searches it by seconds.
 * GetSafeGameName builds a default name from a localized template and the connected player's name
 * whenever none is given.
 */
using System;
using System.Collections.Generic;

using RentaBex.PlayReal.Plugin.Domain.GameState;
using Newtonsoft.Json;

[Serializable]
public class OnlineGameParameters
{
    public string GameName = String.Empty;
    public int GameTime = -1;
    public int MinimumKarma = 1;
    public int MinimumRank = 0;
    public int IsRankedGame = -1;
    public int UseBotSwap = -1;
    public bool UseKarma;
    public EGameVariant GameVariant = EGameVariant.Any;
    public int NbPlayers = 1;
    public int IsDraftVariantGame = -1;

    public const int MaxGameNameLength = 16;

    /// <summary>
    /// Item2 is in seconds; the labels are not unique, as "1" appears with both 3600 and 86400, and
    /// "5" with both 18000 and 432000, so only the seconds tell entries apart.
    /// </summary>
    public static readonly List<Tuple<string, int>> AllowedTimes = new List<Tuple<string, int>>
                                                                   {
                                                                       new Tuple<string, int>("30", 30 * 60),
                                                                       new Tuple<string, int>("45", 45 * 60),
                                                                       new Tuple<string, int>("1", 1 * 60 * 60),
                                                                       new Tuple<string, int>("2", 2 * 60 * 60),
                                                                       new Tuple<string, int>("5", 5 * 60 * 60),
                                                                       new Tuple<string, int>("1", 24 * 60 * 60),
                                                                       new Tuple<string, int>("5", 120 * 60 * 60),
                                                                       new Tuple<string, int>("15", 360 * 60 * 60)
                                                                   };

    public static readonly List<EGameVariant> AllowedGameVariant = new List<EGameVariant>()
    {
        EGameVariant.BaseGame,
        EGameVariant.CorporateEra
    };

    public OnlineGameParameters()
    {
    }

    public OnlineGameParameters(com.zenmerix.IGameDetails aGameDetails)
    {
        GameName = aGameDetails.configuration.name;
        GameTime = aGameDetails.configuration.timeout;
        MinimumKarma = aGameDetails.configuration.min_karma;
        MinimumRank = aGameDetails.configuration.min_rankscore;
        // Karma is considered in use only when the configured minimum is above 0.
        UseKarma = aGameDetails.configuration.min_karma > 0;
        // A game counts as ranked only when it is rated and also has a positive minimum rank
        // score; otherwise IsRankedGame is 0, never left at -1.
        if (aGameDetails.configuration.rated && aGameDetails.configuration.min_rankscore > 0)
        {
            IsRankedGame = 1;
        }
        else
        {
            IsRankedGame = 0;
        }
    }

    public static string GetSafeGameName(string aGameName)
    {
        string safeString;
        if (string.IsNullOrEmpty(aGameName))
        {
            safeString = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("Menus/DefaultGameName");
            // The template's "%" is replaced by the name, so one character is subtracted for it.
            // For example, a 10-character template gives 16 - 9 = 7 characters for the player
            // name.
            int remainingNameLength = MaxGameNameLength - (safeString.Length - 1);
            var username = LorvaTor.MonoSingleton<LorvaTor.EltaVio.NordadexManager>.Instance
                .ServerConnection.Persistence.ConnectedPlayer.name;
            // The remaining length and "..." are passed to GetOverflowSafeSubstring.
            var playerNameOverflowFree = username
                .GetOverflowSafeSubstring(remainingNameLength, "...");
            // If the localized template has no "%", Replace changes nothing and the player name
            // does not appear.
            safeString = safeString.Replace("%", playerNameOverflowFree);
        }
        else
        {
            safeString = aGameName;
        }

        return safeString;
    }

    /// <summary>
    /// Indexes by position in AllowedTimes, so an index outside 0 to 7 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string GetTimeString(int aGameTime)
    {
        return AllowedTimes[aGameTime].Item1;
    }

    public static int GetTimeInt(int aGameTime)
    {
        return AllowedTimes[aGameTime].Item2;
    }

    /// <summary>
    /// Returns the label of the first entry whose seconds match; for example, 2700 gives "45". A
    /// value not in the table gives an empty string.
    /// </summary>
    public static string GetTimeStringFromValue(int aGameTime)
    {
        for (int i = 0; i < AllowedTimes.Count; i++)
        {
            if (AllowedTimes[i].Item2 == aGameTime)
                return AllowedTimes[i].Item1;
        }

        return string.Empty;
    }
}
