using UnityEngine;
using System.Collections.Generic;
using LorvaTor.StateMachine;

/// <summary>
/// TM state machine serialization data set
/// </summary>
[System.Serializable]
public class StateMachineDataSet : ScriptableObject
{
	/***********************************************************************/
	/**********************************PUBLIC***********************************/
	#region public
	public List<USerializableCondition> Conditions;

	public List<USerializableState> States;

	public List<USerializableStateMachine> StateMachines;

	/// <summary>
	/// Returns a state machine by type
	/// </summary>
	/// <param name="aStateMachine">State machine type</param>
	/// <returns>State machine</returns>
	public TM_StateMachine GetStateMachine(EStateMachine aStateMachine)
	{
		// Entries that are not TM_StateMachine are skipped. The first one whose StateMachineID
		// matches is returned.
		for (int i = 0; i < StateMachines.Count; i++)
		{
			TM_StateMachine currentStateMachine = StateMachines[i] as TM_StateMachine;
			if (null != currentStateMachine && aStateMachine == currentStateMachine.StateMachineID)
			{
				return currentStateMachine;
			}
		}

		// Returns null when StateMachines has no match, so callers must check for null.
		return null;
	}
	#endregion
}
