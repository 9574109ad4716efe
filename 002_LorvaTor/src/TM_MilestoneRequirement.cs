using System;
using UnityEngine;

/// <summary>
/// Milestone requirement
/// </summary>
[Serializable]
public class TM_MilestoneRequirement
{
	/***********************************************************************/
	/**********************************PUBLIC***********************************/
	#region public
	/// <summary>
	/// Milestone type for this requirement
	/// </summary>
	public EMilestoneType MilestoneType = EMilestoneType.None;

	/// <summary>
	/// Value of this requirement
	/// </summary>
	public int RequirementValue;
	#endregion
}
