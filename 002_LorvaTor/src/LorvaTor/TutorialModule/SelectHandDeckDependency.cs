/*
 * Satisfied when the view player cards screen is shown. If the current tutorial step restricts
 * selection to specific cards, the screen first jumps to the page of the first selectable card id.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;

namespace LorvaTor.TutorialModule
{
	public class SelectHandDeckDependency : TutorialDependency
	{
		protected override void Initialize()
		{
			MonoSingleton<ScreenManager>.Instance.OnScreenShown += OnScreenShown;
		}

		private void OnScreenShown(EScreen aScreen, string aNavAction)
		{
			if (aScreen == EScreen.ViewPlayerCardsScreen)
			{
				TM_TutorialStep vCurrentStep = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;

				// The count check keeps the [0] access in range when the step lists no selectable
				// ids.
				if(vCurrentStep.SpecificCardSelection && vCurrentStep.SelectableCardIds.Count > 0)
				{
					ViewPlayerCardsScreen vScreen = MonoSingleton<ScreenManager>.Instance.GetScreen(EScreen.ViewPlayerCardsScreen) as ViewPlayerCardsScreen;
					vScreen.GoToCardPage(vCurrentStep.SelectableCardIds[0]);
				}

				IsSatisfied = true;
			}
		}

		public override void Cease()
		{
			MonoSingleton<ScreenManager>.Instance.OnScreenShown -= OnScreenShown;
		}
	}
}
