/*
 * Abstract ScriptableObject base for states, declaring the Begin, Update and End lifecycle as
 * abstract.
 */
using UnityEngine;

namespace LorvaTor.StateMachine
{
	[System.Serializable]
	public abstract class USerializableState : ScriptableObject, IState
	{
		public abstract void Begin(IServiceProvider aServiceProvider);
		public abstract void Update();
		public abstract void End();
	}
}
