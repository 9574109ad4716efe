/*
 * Shows or hides one screen, switches the HUD black overlay on or off to match, and is satisfied
 * immediately; Cease has nothing to undo.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using System;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	[Serializable]
	public class ShowScreenDependency : TutorialDependency
	{
		[SerializeField]
		private EScreen m_Screen;
		[SerializeField]
		private bool m_DoAddToHistory;
		[SerializeField]
		private bool m_DoShow = true;

		protected override void Initialize()
		{
			if(m_DoShow)
			{
				// A screen that was the last one shown from the screen stack is restored with
				// ShowLastScreen rather than shown anew.
				if(MonoSingleton<ScreenManager>.Instance.IsLastShowedScreenFromStack(m_Screen))
				{
					MonoSingleton<ScreenManager>.Instance.ShowLastScreen();
				}
				else
				{
					MonoSingleton<ScreenManager>.Instance.ShowScreen(m_Screen);
				}
			}
			else
			{
				// m_DoAddToHistory is used only on this hiding path.
				MonoSingleton<ScreenManager>.Instance.HideScreen(m_Screen, m_DoAddToHistory, null);
			}

			MonoSingleton<GameManager>.Instance.Game.HUD.ShowBlackOverlay(m_DoShow, null);

			IsSatisfied = true;
		}

		public override void Cease()
		{
		}
	}
}
