/*
 * Verify reports satisfied while the secondary info panel of the given player's tab is active in
 * the hierarchy.
 */
using LorvaTor.TutorialModule;

namespace LorvaTor.TutorialModule
{
	public class WaitForPlayerTabButtonDependency : TutorialDependency
	{
		public int PlayerLocalID;

		protected override void Initialize()
		{
			base.Initialize();
		}

		public override bool Verify()
		{
			// PlayerLocalID is used directly as the index into m_PlayerTabs.
			return MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTabs.m_PlayerTabs[PlayerLocalID].PanelSecondaryInfos.activeInHierarchy;
		}

		public override void Cease()
		{
		}
	}
}
