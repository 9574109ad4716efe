
/*
 * Registers the tutorial feature as a module; it adds no initialization of its own and only
 * supplies a description string.
 */
namespace LorvaTor.TutorialModule
{

	public class TutorialModule : BaseModule
	{
		protected override void Initialize()
		{
			base.Initialize();
		}

		public override string GetModuleDescription()
		{
			return
				"Handles everything related to the tutorial tool. Tutorial assets are generated through the LH_TutorialManager, and should be modified through the inspector of the tutorial manager. ";
		}
	}
}
