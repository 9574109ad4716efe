/*
 * Asset holding lists that pair each milestone or award enum value with a sprite. The generic base
 * stores the value and sprite, and two empty subclasses fix the type argument to EMilestoneType
 * and EAwardType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TM_AchievementDataSet_UI : ScriptableObject
{
    public List<TM_MilestoneDataInfo_UI> MilestoneDataInfo = new List<TM_MilestoneDataInfo_UI>();
    public List<TM_AwardDataInfo_UI> AwardDataInfo = new List<TM_AwardDataInfo_UI>();
}

[Serializable]
public class TM_AchievementDataInfo_UI<T> where T : struct
{
    public T Value;
    public Sprite Sprite;
}

[Serializable]
public class TM_MilestoneDataInfo_UI : TM_AchievementDataInfo_UI<EMilestoneType>
{ }

[Serializable]
public class TM_AwardDataInfo_UI : TM_AchievementDataInfo_UI<EAwardType>
{ }
