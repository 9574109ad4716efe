/*
 * Satisfied by a click on the tutorial screen's button, and optionally on its blocker as well,
 * through handlers added in Initialize and removed in Cease.
 */
using LorvaTor.TutorialModule;
using System;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	[Serializable]
	public class ClickTextPopupDependency : TutorialDependency
	{
		[SerializeField]
		public bool AllowClickingOnBlocker = false;

		[SerializeField]
		bool BlockerHandlerInitialized = false;

		protected override void Initialize()
		{
			BlockerHandlerInitialized = false;
			TM_TutorialManager.Instance.TutorialScreen.OnButtonTriggered += OnButtonTriggered;

			// AllowClickingOnBlocker is cleared right after it is read, so the blocker
			// subscription happens only on the first Initialize unless the flag is set again.
			// BlockerHandlerInitialized records whether Cease must remove it.
			if (AllowClickingOnBlocker)
			{
				TM_TutorialManager.Instance.TutorialScreen.OnBlockerTriggered += OnButtonTriggered;
				BlockerHandlerInitialized = true;
			}

			AllowClickingOnBlocker = false;
		}

		public override void Cease()
		{
			TM_TutorialManager.Instance.TutorialScreen.OnButtonTriggered -= OnButtonTriggered;

			if (BlockerHandlerInitialized)
			{
				TM_TutorialManager.Instance.TutorialScreen.OnBlockerTriggered -= OnButtonTriggered;
			}

			BlockerHandlerInitialized = false;
		}

		private void OnButtonTriggered()
		{
			IsSatisfied = true;
		}
	}
}
