/*
 * Inverts one child condition and forwards Begin and End to it; Condition must be assigned before
 * any call.
 */
using UnityEngine;

namespace LorvaTor.StateMachine
{
	[System.Serializable]
	public class NotCondition : USerializableCondition
	{
		public USerializableCondition Condition;

		public override void Begin(IServiceProvider aServiceProvider)
		{
			Condition.Begin(aServiceProvider);
		}

		public override void End()
		{
			Condition.End();
		}

		public override bool IsSatisfied()
		{
			return !Condition.IsSatisfied();
		}
	}
}
