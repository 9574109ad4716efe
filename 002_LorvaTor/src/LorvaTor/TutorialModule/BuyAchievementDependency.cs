/*
 * Satisfied when the player with PlayerLocalID buys a configured achievement. The category decides
 * whether to subscribe to award purchases or milestone purchases. Cease unsubscribes from the same
 * source, so the category must not change between Initialize and Cease.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	[System.Serializable]
	public class BuyAchievementDependency : TutorialDependency
	{
		public int PlayerLocalID;

		[SerializeField]
		private EAchievementCategory m_Category = default;

		[SerializeField]
		private EAwardType m_AwardType = default;

		[SerializeField]
		private EMilestoneType m_MilestoneType = default;
		
		protected override void Initialize()
		{
			if (m_Category == EAchievementCategory.Award)
			{
				AwardPlayerAction.OnAchievementPurchased += OnAchievementPurchased;
			}
			else
			{
				MilestonePlayerAction.OnAchievementPurchased += OnAchievementPurchased;
			}
		}

		public override void Cease()
		{
			if (m_Category == EAchievementCategory.Award)
			{
				AwardPlayerAction.OnAchievementPurchased -= OnAchievementPurchased;
			}
			else
			{
				MilestonePlayerAction.OnAchievementPurchased -= OnAchievementPurchased;
			}
		}
		
		/// <summary>
		/// Both the bought type and the player must match, so a purchase by a different player
		/// leaves the dependency unsatisfied.
		/// </summary>
		private void OnAchievementPurchased(EAwardType aType, int aPlayerId)
		{
			if (m_AwardType == aType && PlayerLocalID == aPlayerId)
			{
				IsSatisfied = true;
			}
		}
		
		private void OnAchievementPurchased(EMilestoneType aType, int aPlayerId)
		{
			if (m_MilestoneType == aType && PlayerLocalID == aPlayerId)
			{
				IsSatisfied = true;
			}
		}
	}
}
