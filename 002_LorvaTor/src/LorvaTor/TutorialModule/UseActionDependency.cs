/*
 * Satisfied when the given player plays a blue card action, either for a specific card id or for
 * any card when m_CardId is 0. With IsBlueCardAction false, nothing is subscribed.
 */
using LorvaTor.TutorialModule;

namespace LorvaTor.TutorialModule
{
	public class UseActionDependency : TutorialDependency
	{
		[UnityEngine.SerializeField]
		private int m_CardId;

		public int PlayerLocalID;
		/// <summary>
		/// Both Initialize and Cease read this flag, so it must stay unchanged between them for the
		/// added handler to be removed.
		/// </summary>
		public bool IsBlueCardAction;

		protected override void Initialize()
		{
			if (IsBlueCardAction)
			{
				BlueCardPlayerAction.OnBlueCardActionPlayed += OnBlueCardActionPlayed;
			}
		}

		public override void Cease()
		{
			if (IsBlueCardAction)
			{
				BlueCardPlayerAction.OnBlueCardActionPlayed -= OnBlueCardActionPlayed;
			}
		}

		private void OnBlueCardActionPlayed(int aPlayerLocalID, int aCardId)
		{
			if (aPlayerLocalID == PlayerLocalID)
			{
				if (m_CardId == 0 || aCardId == m_CardId)
				{
					IsSatisfied = true;
				}
			}
		}
	}
}
