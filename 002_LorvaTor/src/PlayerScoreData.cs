/*
 * Holds one player's end-game scores. Awards, milestones, cities and greeneries are lists of pairs
 * whose second item is the points, while terraforming, victory points and the final score are
 * single values. GetScorePerType sums a list or returns the stored value: awards [(a,5),(b,2)]
 * give 7, an empty list gives 0, and any type not listed in the switch gives 0.
 */
using System.Collections.Generic;
using Eppy;
using System.Linq;

public class PlayerScoreData
{
    public List<Tuple<EAwardType, int>> AwardsScore;
    public List<Tuple<EMilestoneType, int>> MilestonesScore;
    public int TerraFormingScore;
    public List<Tuple<int, int>> CitiesScore;
    public List<Tuple<int, int>> GreeneriesScore;
    public int VictoryPoints;
    public bool HasEquality;
    public bool IsWinner;
    /// <summary>
    /// The constructor does not set FinalScore, HasEquality or IsWinner, so they stay 0 and false
    /// until assigned.
    /// </summary>
    public int FinalScore;

    public PlayerScoreData(int aPlayerLocalId)
    {
        PlayerLocalId = aPlayerLocalId;
        AwardsScore = new List<Tuple<EAwardType, int>>();
        MilestonesScore = new List<Tuple<EMilestoneType, int>>();
        CitiesScore = new List<Tuple<int, int>>();
        GreeneriesScore = new List<Tuple<int, int>>();
        VictoryPoints = 0;
    }

    public int PlayerLocalId { get; private set; }

    public int GetScorePerType(EScoreType aType)
    {
        switch (aType)
        {
            case EScoreType.AwardsScore:
                return AwardsScore.Sum(x => x.Item2);
            case EScoreType.MilestonesScore:
                return MilestonesScore.Sum(x => x.Item2);
            case EScoreType.TerraFormingScore:
                return TerraFormingScore;
            case EScoreType.CitiesScore:
                return CitiesScore.Sum(x => x.Item2);
            case EScoreType.GreeneriesScore:
                return GreeneriesScore.Sum(x => x.Item2);
            case EScoreType.VictoryPoints:
                return VictoryPoints;
            case EScoreType.FinalScore:
                return FinalScore;
        }

        return 0;
    }
}
