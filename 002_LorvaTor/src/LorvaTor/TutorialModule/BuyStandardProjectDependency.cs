/*
 * Completes a tutorial step once a given player buys a given standard project. Initialize
 * subscribes to the static purchase event and Cease unsubscribes. The handler sets IsSatisfied
 * only when both the project type and the player id match.
 */
using LorvaTor.TutorialModule;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	public class BuyStandardProjectDependency: TutorialDependency
	{
		[SerializeField]
		EStandardProject m_Type;
		public int PlayerLocalID;

		protected override void Initialize()
		{
			StandardProjectPlayerAction.OnStandardProjectPurchased += OnStandardProjectPurchased;
		}

		public override void Cease()
		{
			StandardProjectPlayerAction.OnStandardProjectPurchased -= OnStandardProjectPurchased;
		}

		void OnStandardProjectPurchased(EStandardProject aProjectType, int aPlayerLocalID)
		{
			if (aProjectType == m_Type && aPlayerLocalID == PlayerLocalID)
			{
				IsSatisfied = true;
			}
		}
	}
}
