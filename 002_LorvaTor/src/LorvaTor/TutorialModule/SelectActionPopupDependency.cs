/*
 * Verify reads the current screen state instead of listening to events. It reports whether the
 * action popup for the configured action type is open; for the ActionChoice type, an open card
 * actions popup also counts.
 */
using LorvaTor;
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	public class SelectActionPopupDependency : TutorialDependency
	{
		[SerializeField]
		EActionType m_Type;

		protected override void Initialize()
		{
			base.Initialize();
		}

		public override void Cease()
		{
		}

		public override bool Verify()
		{
			if (m_Type == EActionType.ActionChoice && MonoSingleton<ScreenManager>.Instance.IsScreenShown(EScreen.CardActionsPopup))
			{
				return true;
			}

			if (MonoSingleton<ScreenManager>.Instance.IsScreenShown(EScreen.ActionPopup))
			{
				// The cast result is used without a null check, so the screen registered as
				// ActionPopup must be an ActionPopup.
				ActionPopup vScreen = MonoSingleton<ScreenManager>.Instance.GetScreen(EScreen.ActionPopup) as ActionPopup;
				if (vScreen.GetActionType() == m_Type)
				{
					return true;
				}
			}
			return false;
		}
	}
}
