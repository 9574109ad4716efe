/*
 * Restricts which cards may be picked while a tutorial step is active. Initialize copies the
 * serialized card lists into static lists that other code can read and raises the static IsActive
 * flag; Cease lowers the flag and empties those lists. If the target screen is already shown,
 * ForceSelection pushes the lists into that screen and marks the dependency satisfied.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	[Serializable]
	public class ForceCardAvailableDependency : TutorialDependency
	{
		public static bool IsActive = false;
		public static List<int> AvailableCardIDs = new List<int>();
		public static List<int> SelectableCardIDs = new List<int>();

		[SerializeField]
		private EScreen m_ScreenToUpdate;
		[SerializeField]
		private List<int> m_AvailableCardIds = new List<int>();
		[SerializeField]
		private List<int> m_SelectedCardIds = new List<int>();

		protected override void Initialize()
		{
			IsActive = true;

			// Copies are taken so that Cease clearing the static lists never empties the
			// serialized ones.
			AvailableCardIDs = new List<int>(m_AvailableCardIds);
			SelectableCardIDs = new List<int>(m_SelectedCardIds);

			if (MonoSingleton<ScreenManager>.Instance.IsScreenShown(m_ScreenToUpdate))
			{
				ForceSelection();
			}
		}

		public override void Cease()
		{
			IsActive = false;
			AvailableCardIDs.Clear();
			SelectableCardIDs.Clear();
		}

		private void ForceSelection()
		{
			IsSatisfied = true;

			// Only these two screen types get updated; for any other screen type this method only
			// sets IsSatisfied.
			switch (m_ScreenToUpdate)
			{
				case EScreen.CardSelectionScreen:
					CardSelectionScreen vScreen = MonoSingleton<ScreenManager>.Instance.GetScreen(m_ScreenToUpdate) as CardSelectionScreen;
					vScreen.ForceAvailableCards(new List<int>(m_AvailableCardIds), new List<int>(m_SelectedCardIds));
					break;
				case EScreen.ExpandPlayerCardsScreen:
					ExpandPlayerCardsScreen vExpandScreen = MonoSingleton<ScreenManager>.Instance.GetScreen(m_ScreenToUpdate) as ExpandPlayerCardsScreen;
					// Only the first selected id is used here, so m_SelectedCardIds needs at least
					// one entry for this screen type.
					vExpandScreen.ForceSelection(m_SelectedCardIds[0]);
					break;
			}
		}

		public List<int> GetAvailableCardIds()
		{
			return m_AvailableCardIds;
		}
	}
}
