using System;

/// <summary>
/// Marks a cheat's parameter as chosen from a list rather than typed: the named static method of
/// the cheat's type gives the choices.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public class DebugDropdownAttribute : Attribute
{
	public DebugDropdownAttribute(string aListGetterName)
	{
		ListGetterName = aListGetterName;
	}

	/// <summary>The name of the method returning the choices.</summary>
	public string ListGetterName { get; private set; }
}
