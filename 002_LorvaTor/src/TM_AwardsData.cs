/// <summary>
/// Player awards data
/// </summary>
public class TM_AwardsData : TM_GameAchievementsData<EAwardType>
{
	/***********************************************************************/
	/**********************************PUBLIC***********************************/
	#region public
	/// <summary>
	/// Constructor
	/// </summary>
	public TM_AwardsData()
	{
		// Nothing to do
	}

	/// <summary>
	/// aAchievementsAvailable sets both the number of purchasable awards and the size of the slot
	/// array.
	/// </summary>
	public TM_AwardsData(int aAchievementsAvailable, int aFirstAwardScoreValue, int aSecondAwardScoreValue)
		: base(aAchievementsAvailable)
	{
		FirstScoreValue = aFirstAwardScoreValue;
		SecondScoreValue = aSecondAwardScoreValue;
	}

	/// <summary>
	/// Gets the first score value
	/// </summary>
	public int FirstScoreValue { get; protected set; }

	/// <summary>
	/// Gets the second score value
	/// </summary>
	public int SecondScoreValue { get; protected set; }

	protected override BaseData Copy()
	{
		// CopyAchievements gives the copy as many slots as the source.
		TM_AwardsData copy = new TM_AwardsData();

		CopyAchievements(this, copy);
		
		// The score values are not part of the base copy and must be set here.
		copy.FirstScoreValue = FirstScoreValue;
		copy.SecondScoreValue = SecondScoreValue;

		return copy;
	}
	#endregion
}
