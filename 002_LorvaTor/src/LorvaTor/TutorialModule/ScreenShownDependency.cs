/*
 * Satisfied once the configured screen is shown. This happens immediately in Initialize if the
 * screen is already open; otherwise it waits until the screen manager's show event reports that
 * screen.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using System;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	[Serializable]
	public class ScreenShownDependency : TutorialDependency
	{
		[SerializeField]
		private EScreen m_ScreenType;

		protected override void Initialize()
		{
			ScreenManager vScreenManager = MonoSingleton<ScreenManager>.Instance;

			if (vScreenManager.IsScreenShown(m_ScreenType))
			{
				IsSatisfied = true;
			}
			else
			{
				vScreenManager.OnScreenShown += OnScreenShown;
			}
		}

		public override void Cease()
		{
			MonoSingleton<ScreenManager>.Instance.OnScreenShown -= OnScreenShown;
		}

		private void OnScreenShown(EScreen aScreen, string aNavAction)
		{
			// Show events for other screens are ignored, so the handler stays attached until
			// Cease.
			if (aScreen == m_ScreenType)
			{
				IsSatisfied = true;
			}
		}
	}
}
