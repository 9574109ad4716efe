/*
 * Satisfied when the card actions popup is reported shown after Initialize subscribes. A popup
 * that is already open does not count, because only new show events are checked.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;

namespace LorvaTor.TutorialModule
{
	public class SelectActionsDependency : TutorialDependency
	{
		protected override void Initialize()
		{
			base.Initialize();

			MonoSingleton<ScreenManager>.Instance.OnScreenShown += OnScreenShown;
		}

		public override void Cease()
		{
			MonoSingleton<ScreenManager>.Instance.OnScreenShown -= OnScreenShown;
		}

		private void OnScreenShown(EScreen aScreen, string aNavAction)
		{
			if (aScreen == EScreen.CardActionsPopup)
			{
				IsSatisfied = true;
			}
		}
	}
}
