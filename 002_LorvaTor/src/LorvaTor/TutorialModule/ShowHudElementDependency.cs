/*
 * Shows or hides one HUD element at once, then reports satisfied after WaitTime seconds, using a
 * coroutine started on the tutorial manager.
 */
using LorvaTor.TutorialModule;
using System;
using System.Collections;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	[Serializable]
	public class ShowHudElementDependency : TutorialDependency
	{
		[SerializeField]
		private EHudScreenElements m_HudElement;
		[SerializeField]
		private bool m_Show = true;

		/// <summary>
		/// With the default of 0.5, the step completes half a second after Initialize, measured in
		/// Unity's scaled time.
		/// </summary>
		public float WaitTime = 0.5f;
		private Coroutine WaitCoroutine;

		protected override void Initialize()
		{
			MonoSingleton<GameManager>.Instance.Game.HUD.ShowHudElement(m_HudElement, m_Show);

			WaitCoroutine = TM_TutorialManager.Instance.StartCoroutine(WaitSecondCoroutine());
		}

		private IEnumerator WaitSecondCoroutine()
		{
			yield return new WaitForSeconds(WaitTime);
			IsSatisfied = true;
			WaitCoroutine = null;
		}

		public override void Cease()
		{
			// Stopping a pending wait keeps IsSatisfied from being set after the dependency has
			// ended.
			if (WaitCoroutine != null)
			{
				TM_TutorialManager.Instance.StopCoroutine(WaitCoroutine);
				WaitCoroutine = null;
			}
		}
	}
}
