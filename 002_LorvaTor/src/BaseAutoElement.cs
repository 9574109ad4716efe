using System.Reflection;
using UnityEngine;

/// <summary>The input of one parameter of an Auto cheat of the debug screen.</summary>
public abstract class BaseAutoElement : MonoBehaviour
{
	/// <summary>Sets the input up for the parameter it edits.</summary>
	public abstract void Initialize(ParameterInfo aParam);

	/// <summary>The value entered, of the parameter's type.</summary>
	public abstract object GetValue();
}
