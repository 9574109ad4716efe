/*
 * Abstract ScriptableObject transition holding a serialized list of conditions; subclasses decide
 * from the current state whether to transition, then perform it on a state machine.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.StateMachine
{
	[System.Serializable]
	public abstract class USerializableStateTransition : ScriptableObject, IStateTransition
	{
		public List<USerializableCondition> Conditions = new List<USerializableCondition>();

		public abstract void Begin(IServiceProvider aServiceProvider);
		public abstract void End();
		public abstract bool CanTransitionToNextState(IState aCurrentState);
		public abstract void TransitionToNextState(IStateMachine aStateMachine);
	}
}
