/*
 * Generic ScriptableObject holding one Value whose type must implement IComparable and
 * IConvertible, as bool and float do.
 */
using System;
using UnityEngine;

namespace LorvaTor.Variables
{
	public class ScriptableVariable<TVariableType> : ScriptableObject, IDrawableScriptableObject where TVariableType : IComparable, IConvertible
	{
		public const string ASSET_MENU_ROOT = "ScriptableVariable/";
		
		public TVariableType Value;

		public ScriptableVariable()
		{
			
		}

		public ScriptableVariable(TVariableType aValue)
		{
			Value = aValue;
		}
	}
}
