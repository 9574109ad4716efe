/*
 * Serializable ScriptableObject holding a single float in its Value field.
 */
using UnityEngine;

namespace LorvaTor.Variables
{
	[System.Serializable]
	public class FloatVariable : ScriptableVariable<float>
	{
	}
}
