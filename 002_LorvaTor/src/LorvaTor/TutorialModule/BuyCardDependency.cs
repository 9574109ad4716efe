/*
 * Satisfied by any change in the hand card count reported for PlayerLocalID, whatever the new
 * amount. The board data of the tutorial's human player is fetched once in Initialize and reused
 * in Cease to unsubscribe.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	public class BuyCardDependency : TutorialDependency
	{
		public int PlayerLocalID;
		
		private TM_PlayerBoardData m_BoardData;

		protected override void Initialize()
		{
			m_BoardData = GameManager.Instance.Game.GameData
				.GetPlayerBoardData(TM_TutorialManager.Instance.CurrentTMTutorial.HumanPlayerId);
			m_BoardData.OnHandCardsAmountChanged += OnHandCardsAmountChanged;
		}

		public override void Cease()
		{
			m_BoardData.OnHandCardsAmountChanged -= OnHandCardsAmountChanged;
		}

		private void OnHandCardsAmountChanged(int aPlayerLocalID, int aCardAmount)
		{
			if (aPlayerLocalID == PlayerLocalID)
			{
				IsSatisfied = true;
			}
		}
	}
}
