/*
 * Satisfied once the configured screen is hidden. This happens immediately in Initialize if the
 * screen is not shown; otherwise it waits until the screen manager's hidden event reports that
 * screen.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using System;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	[Serializable]
	public class ScreenHiddenDependency : TutorialDependency
	{
		[SerializeField]
		private EScreen m_ScreenType;

		protected override void Initialize()
		{
			ScreenManager vScreenManager = MonoSingleton<ScreenManager>.Instance;

			if (!vScreenManager.IsScreenShown(m_ScreenType))
			{
				IsSatisfied = true;
			}
			else
			{
				vScreenManager.OnScreenHidden += OnScreenHidden;
			}
		}

		public override void Cease()
		{
			MonoSingleton<ScreenManager>.Instance.OnScreenHidden -= OnScreenHidden;
		}

		private void OnScreenHidden(EScreen aScreen)
		{
			// Hide events for other screens are ignored, so the handler stays attached until
			// Cease.
			if (aScreen == m_ScreenType)
			{
				IsSatisfied = true;
			}
		}
	}
}
