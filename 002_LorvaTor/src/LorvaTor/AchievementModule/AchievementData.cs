/*
 * Serialized achievement definitions kept in a ScriptableObject asset. AchievementManager indexes
 * AchievementDataInfo by enum value in most lookups, so entries must follow EAchievementList
 * order.
 */
using System.Collections.Generic;
using UnityEngine;


namespace LorvaTor.AchievementModule
{
   public class AchievementDataSet : ScriptableObject
   {
      public List<AchievementDataInfo> AchievementDataInfo = new List<AchievementDataInfo>();
   }

   [System.Serializable]
   public class AchievementDataInfo
   {
      [Tooltip("Unique id.")]
      public EAchievementList AchievementID;
      
      [Tooltip("Localization key for the description.")]
      public int ValueToReach;
      
      [Tooltip("Localization key for the title.")]
      public string TitleText;

      [Tooltip("Localization key for the description.")]
      public string DescText;

      [Tooltip("Icon to display when achievement is done.")]
      public Sprite Icon;

      [Tooltip("Icon to display when achievement is incomplete.")]
      public Sprite IconOff;

      [Tooltip("A flag to determine if the achievement is visible in game or not.")]
      public bool IsHidden;
      
      /// <summary>
      /// Each activated dependency adds to this achievement's progress through
      /// AchievementManager.OnAchievementAchieved.
      /// </summary>
      [Tooltip("List of achievement that need to be achieved to achieve this one.")]
      public List<EAchievementList> AchievementDependencyList = new List<EAchievementList>();
   }
}
