/*
 * Abstract state machine that is itself a state, so one machine can sit inside another.
 */
using UnityEngine;

namespace LorvaTor.StateMachine
{
	[System.Serializable]
	public abstract class USerializableStateMachine : USerializableState, IStateMachine
	{
		public abstract IState CurrentState { get; set; }
		public abstract bool IsStarted();
	}
}
