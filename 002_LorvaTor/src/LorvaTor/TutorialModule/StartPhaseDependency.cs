/*
 * Uses Verify alone to check whether the current game phase is the one named in m_StateTypeName.
 */
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using System;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
	[Serializable]
	public class StartPhaseDependency : TutorialDependency
	{
		[SerializeField]
		private string m_StateTypeName;

		protected override void Initialize()
		{

		}

		public override void Cease()
		{
		}

		public override bool Verify()
		{
			EStateMachine vStateType = MonoSingleton<GameManager>.Instance.Game.GameFlow.CurrentPhase;
			// The comparison ignores letter case, and phase None never matches, even if the
			// configured name is none.
			return vStateType != EStateMachine.None && vStateType.ToString().ToLower() == m_StateTypeName.ToLower();
		}
	}
}
