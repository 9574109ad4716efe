/*
 * Holds serializable achievement settings: award and milestone cost lists, per-milestone
 * requirements, and the score values for first award, second award and a milestone.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Achievement data info
/// </summary>
[Serializable]
public class TM_AchievementDataInfo
{
	/***********************************************************************/
	/**********************************PUBLIC***********************************/
	#region public
	public List<int> AwardCosts;

	public List<int> MilestoneCosts;

	public List<TM_MilestoneRequirement> MilestonesRequirements;

	public int FirstAwardScoreValue;

	public int SecondAwardScoreValue;

	public int MilestoneScoreValue;
	#endregion
}
