/*
 * Leaves only one corporation selectable in the selection popup by showing the selection button on
 * the card of the configured type and hiding it on the others. If the popup is already shown it is
 * configured at once. Otherwise configuration waits for the screen manager's show event for that
 * popup.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	[Serializable]
	public class ForceCorporationDependency : TutorialDependency
	{
		[SerializeField]
		private ECorporationType m_CorporationType;

		protected override void Initialize()
		{
			if (MonoSingleton<ScreenManager>.Instance.IsScreenShown(EScreen.CorporationSelectionPopup))
			{
				ConfigureCorporationCards();
			}
			else
			{
				MonoSingleton<ScreenManager>.Instance.OnScreenShown += OnScreenShown;
			}
		}

		public override void Cease()
		{
			MonoSingleton<ScreenManager>.Instance.OnScreenShown -= OnScreenShown;
		}

		private void OnScreenShown(EScreen aScreen, string aNavAction)
		{
			if (aScreen == EScreen.CorporationSelectionPopup)
			{
				ConfigureCorporationCards();
				// Unsubscribing after the first matching show leaves later reopenings as they are.
				// Removing the handler again in Cease does nothing when it is already gone.
				MonoSingleton<ScreenManager>.Instance.OnScreenShown -= OnScreenShown;
			}
		}

		private void ConfigureCorporationCards()
		{
			CorporationSelectionPopup vScreen = (CorporationSelectionPopup)MonoSingleton<ScreenManager>.Instance.GetScreen(EScreen.CorporationSelectionPopup);
			List<CorporationCard> vCards = vScreen.CorporationCards;

			for (int i = 0; i < vCards.Count; i++)
			{
				CorporationCard vCard = vCards[i];
				bool vShowButton = vCard.CorporationType == m_CorporationType;
				vCard.ShowSelectionButton(vShowButton);
			}

			// Satisfied only after every card's button has been set.
			IsSatisfied = true;
		}
	}
}
