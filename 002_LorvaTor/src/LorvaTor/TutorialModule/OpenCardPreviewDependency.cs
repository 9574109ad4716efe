/*
 * Satisfied as soon as a show event reports the expanded player cards screen. It does not check
 * whether that screen was already open when Initialize ran.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using System;

namespace LorvaTor.TutorialModule
{
	[Serializable]
	public class OpenCardPreviewDependency : TutorialDependency
	{
		protected override void Initialize()
		{
			MonoSingleton<ScreenManager>.Instance.OnScreenShown += OnScreenShown;
		}

		private void OnScreenShown(EScreen aScreen, string aNavAction)
		{
			if (aScreen == EScreen.ExpandPlayerCardsScreen)
			{
				IsSatisfied = true;
			}
		}

		public override void Cease()
		{
			MonoSingleton<ScreenManager>.Instance.OnScreenShown -= OnScreenShown;
		}
	}
}
