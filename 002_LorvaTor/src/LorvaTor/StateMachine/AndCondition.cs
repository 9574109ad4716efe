/*
 * Combines a list of child conditions with logical AND, forwarding Begin and End to each child in
 * list order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.StateMachine
{
	[System.Serializable]
	public class AndCondition : USerializableCondition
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
		/// Stops at the first unsatisfied child, so later children are not evaluated; an empty list
		/// counts as satisfied.
		/// </summary>
		public override bool IsSatisfied()
		{
			foreach (ICondition condition in Conditions)
			{
				if (!condition.IsSatisfied())
				{
					return false;
				}
			}
			
			return true;
		}
	}
}
