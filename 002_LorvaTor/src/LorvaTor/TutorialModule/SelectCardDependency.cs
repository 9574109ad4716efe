/*
 * Tracks a player's selected cards through the human agent found by PlayerLocalID, and
 * re-evaluates each time that selection changes.
 */
using LorvaTor;
using LorvaTor.TutorialModule;
using System.Linq;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	public class SelectCardDependency : TutorialDependency
	{
		[SerializeField]
		private int m_CardId;

		[SerializeField]
		private int PlayerLocalID;

		private TM_HumanAgent m_HumanAgent;

		protected override void Initialize()
		{
			base.Initialize();

			// The player's agent must be a TM_HumanAgent, since the cast result is used directly
			// and Cease reuses it.
			m_HumanAgent = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerLocalID).Agent as TM_HumanAgent;
			m_HumanAgent.OnSelectedCardsChanged += OnCardSelectionChangedHandler;
		}

		public override void Cease()
		{
			m_HumanAgent.OnSelectedCardsChanged -= OnCardSelectionChangedHandler;
		}

		private void OnCardSelectionChangedHandler()
		{
			// Recomputed on every change, so deselecting the card turns IsSatisfied back to false.
			// An m_CardId of 0 accepts any change.
			IsSatisfied = m_CardId == 0 || m_HumanAgent.SelectedCardIDs.Contains(m_CardId);
		}
	}
}
