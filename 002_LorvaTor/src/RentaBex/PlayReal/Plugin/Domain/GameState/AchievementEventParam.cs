using System;

namespace RentaBex.PlayReal.Plugin.Domain.GameState
{
	/// <summary>
	/// The award or milestone an action buys: its category (an EAchievementCategory as int) and
	/// its type (an EAwardType or EMilestoneType as int, after the category).
	/// </summary>
	[Serializable]
	public class AchievementEventParam
	{
		public int AchievementCategory { get; set; }
		public int AchievementType { get; set; }

		public AchievementEventParam() { }

		public AchievementEventParam(int aAchievementCategory, int aAchievementType)
		{
			AchievementCategory = aAchievementCategory;
			AchievementType = aAchievementType;
		}

		public AchievementEventParam CreateCopy()
		{
			return (AchievementEventParam)MemberwiseClone();
		}
	}
}
