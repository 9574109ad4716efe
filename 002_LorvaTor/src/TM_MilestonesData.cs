/*
 * Milestone data: a score value and an optional list of per-milestone requirement thresholds.
 * GetRequirementValue scans the list for the first entry matching the milestone type and returns
 * -1 when none matches. With a null list, which both the parameterless constructor and the default
 * argument leave, the scan throws NullReferenceException.
 */
using System.Collections.Generic;

public class TM_MilestonesData : TM_GameAchievementsData<EMilestoneType>
{
    public int                             ScoreValue = 5;

    List<TM_MilestoneRequirement>          m_Requirements;

    public TM_MilestonesData() {}
    
    public TM_MilestonesData(int aAchievementsAvailable, int aScoreValue, List<TM_MilestoneRequirement> aRequirements = null) : base(aAchievementsAvailable)
    {
        ScoreValue     = aScoreValue;
        m_Requirements = aRequirements;
    }

    protected override BaseData Copy()
    {
        TM_MilestonesData copiedMilestoneData = new TM_MilestonesData();
        
        CopyAchievements(this, copiedMilestoneData);
        
        // The requirement list is shared with the original rather than duplicated.
        copiedMilestoneData.m_Requirements = m_Requirements;
        copiedMilestoneData.ScoreValue = ScoreValue;
        
        return copiedMilestoneData;
    }

    public int GetRequirementValue(EMilestoneType aMilestoneType)
    {
        foreach (TM_MilestoneRequirement milestoneRequirement in m_Requirements)
        {
            if (milestoneRequirement.MilestoneType == aMilestoneType)
            {
                return milestoneRequirement.RequirementValue;
            }
        }

        return -1;
    }
}
