/*
 * Abstract ScriptableObject base for conditions, so they can be kept as assets and listed in
 * serialized fields.
 */
using UnityEngine;

namespace LorvaTor.StateMachine
{
	[System.Serializable]
	public abstract class USerializableCondition : ScriptableObject, ICondition
	{
		public abstract void Begin(IServiceProvider aServiceProvider);
		public abstract void End();
		public abstract bool IsSatisfied();
	}
}
