/*
 * Serializable ScriptableObject holding a single bool in its Value field.
 */
using UnityEngine;

namespace LorvaTor.Variables
{
	[System.Serializable]
	public class BoolVariable : ScriptableVariable<bool>
	{
	}
}
