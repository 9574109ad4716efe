/*
 * Combines a list of child conditions with logical OR, forwarding Begin and End to each child in
 * list order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.StateMachine
{
	[System.Serializable]
	public class OrCondition : USerializableCondition
	{
		public List<USerializableCondition> Conditions = new List<USerializableCondition>();

		public override void Begin(IServiceProvider aServiceProvider)
		{
			for (int i = 0; i < Conditions.Count; i++)
			{
				IServiceUser serviceUser = Conditions[i];
				serviceUser.Begin(aServiceProvider);
			}
		}

		public override void End()
		{
			for (int i = 0; i < Conditions.Count; i++)
			{
				IServiceUser serviceUser = Conditions[i];
				serviceUser.End();
			}
		}

		/// <summary>
		/// Returns true at the first satisfied child without evaluating the rest; an empty list is
		/// never satisfied.
		/// </summary>
		public override bool IsSatisfied()
		{
			foreach (ICondition condition in Conditions)
			{
				if (condition.IsSatisfied())
				{
					return true;
				}
			}

			return false;
		}
	}
}
