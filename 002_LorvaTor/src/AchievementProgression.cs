/*
 * Serializable save record for one achievement, holding its id, a completion flag and an integer
 * progress counter; a new record starts not complete with progress 0.
 */
using System;
using UnityEngine;

[Serializable]
public class AchievementProgression : LorvaTor.SaveModule.BaseSave
{
    [Tooltip("Unique id.")]
    public EAchievementList AchievementID;

    [Tooltip("Is the achivement complete.")]
    public bool AchievementActivated;

    [Tooltip("Achievement's current progression.")]
    public int AchievementProgressionValue;

    public AchievementProgression(EAchievementList aID)
    {
        AchievementID = aID;
        AchievementActivated = false;
        AchievementProgressionValue = 0;
    }
}
