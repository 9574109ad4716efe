/*
 * Moves the HUD player tray into the tutorial screen's content panel with its buttons disabled,
 * and is satisfied at once. Cease re-enables the buttons and returns the tray to the parent stored
 * in Initialize.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	public class ShowPlayerTrayDependency : TutorialDependency
	{
		private Transform m_playerTrayParent;

		protected override void Initialize()
		{
			HUDScreen vHud = MonoSingleton<GameManager>.Instance.Game.HUD;
			m_playerTrayParent = vHud.PlayerTray.transform.parent;
			TutorialScreen vTutorialScreen = MonoSingleton<ScreenManager>.Instance.GetScreen(EScreen.TutorialScreen) as TutorialScreen;
			vHud.PlayerTray.EnableAllButtons(false);
			// Passing false keeps the tray's local position, rotation and scale, so it takes the
			// same relative placement under the new parent.
			vHud.PlayerTray.gameObject.transform.SetParent(vTutorialScreen.ContentPanel, false);
			IsSatisfied = true;
		}

		public override void Cease()
		{
			HUDScreen vHud = MonoSingleton<GameManager>.Instance.Game.HUD;
			vHud.PlayerTray.EnableAllButtons(true);

			if(m_playerTrayParent != null)
			{
				vHud.PlayerTray.gameObject.transform.SetParent(m_playerTrayParent, false);
			}
		}
	}
}
