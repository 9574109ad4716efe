/*
 * Waits on the result screen, either for its scoreboard to appear or for the horse race to start
 * animating a given score type. isFinalResult chooses which of the two.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;

namespace LorvaTor.TutorialModule
{
	public class HorseRaceDependency : TutorialDependency
	{
		public bool isFinalResult;
		public EScoreType scoreType;

		private ResultScreen resultScreen;

		protected override void Initialize()
		{
			resultScreen = MonoSingleton<ScreenManager>.Instance.GetScreen(EScreen.ResultScreen) as ResultScreen;

			// If the result screen is not found, no handler is attached and Cease skips removal
			// the same way. isFinalResult must not change between Initialize and Cease, because
			// Cease uses it to pick which handler to remove.
			if (resultScreen != null)
			{
				if (isFinalResult)
				{
					resultScreen.OnScoreBoardShown += OnScoreboardShown;
				}
				else
				{
					resultScreen.HorseRace.OnStartAnimationType += OnHorseRaceTypeStarted;
				}
			}
		}

		public override void Cease()
		{
			if (resultScreen != null)
			{
				if (isFinalResult)
				{
					resultScreen.OnScoreBoardShown -= OnScoreboardShown;
				}
				else
				{
					resultScreen.HorseRace.OnStartAnimationType -= OnHorseRaceTypeStarted;
				}
			}
		}

		private void OnScoreboardShown()
		{
			IsSatisfied = true;
		}

		private void OnHorseRaceTypeStarted(EScoreType aScoreType)
		{
			if (aScoreType == scoreType)
			{
				IsSatisfied = true;
			}
		}
	}
}
