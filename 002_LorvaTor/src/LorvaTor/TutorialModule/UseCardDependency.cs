/*
 * Satisfied when the given player plays a card matching m_CardId, or any card when m_CardId is 0,
 * as reported by the static card played event.
 */
using LorvaTor.TutorialModule;

namespace LorvaTor.TutorialModule
{
	public class UseCardDependency : TutorialDependency
	{
		[UnityEngine.SerializeField]
		private int m_CardId;

		[UnityEngine.SerializeField]
		private int PlayerLocalID;

		protected override void Initialize()
		{
			base.Initialize();

			CardPlayerAction.OnCardPlayed += OnCardPlayed;
		}

		private void OnCardPlayed(CardPlayedArgs aArgs)
		{
			// PlayerID from the event arguments is compared with the serialized local id.
			if(aArgs.PlayerID == PlayerLocalID)
			{
				if(m_CardId == 0 || aArgs.CardData.CardId == m_CardId)
				{
					IsSatisfied = true;
				}
			}
		}

		public override void Cease()
		{
			CardPlayerAction.OnCardPlayed -= OnCardPlayed;
		}
	}
}
