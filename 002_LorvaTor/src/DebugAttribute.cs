using System;
using System.Reflection;

/// <summary>
/// Marks a method as a cheat of the debug screen, shown on the page of its category under its
/// title. A method with parameters is shown with an input per parameter (Auto); a Toggle names
/// the method that reads its current state.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class DebugAttribute : Attribute
{
	#region Attributes

	public EDebugType m_Type;
	public EDebugCategory m_Category;

	#endregion

	#region Constructors

	/// <summary>A cheat run by a press: Trigger, or Auto once its method turns out to take parameters.</summary>
	public DebugAttribute(EDebugCategory aCategory, string aTitle)
	{
		m_Type = EDebugType.Trigger;
		m_Category = aCategory;
		Title = aTitle;
	}

	/// <summary>A cheat of an explicit kind; for a Toggle, aToggleValueFunctionGetter reads its state.</summary>
	public DebugAttribute(EDebugType aType, EDebugCategory aCategory, string aTitle, string aToggleValueFunctionGetter)
	{
		m_Type = aType;
		m_Category = aCategory;
		Title = aTitle;
		ToggleValueFunctionGetter = aToggleValueFunctionGetter;
	}

	#endregion

	#region Properties

	public string Title { get; private set; }
	/// <summary>The name of the method giving a Toggle's state; empty when the toggle starts off.</summary>
	public string ToggleValueFunctionGetter { get; private set; }
	/// <summary>The state a Toggle shows when first drawn.</summary>
	public bool DefaultToggleValue { get; set; }
	/// <summary>The type declaring the cheat; set by the debug screen's scan.</summary>
	public Type Type { get; private set; }
	/// <summary>The cheat's method; set by the debug screen's scan.</summary>
	public MethodInfo Method { get; private set; }
	/// <summary>The validator that decides when the cheat is shown; null when always shown.</summary>
	public DebugValidateAttribute Validate { get; private set; }

	#endregion

	#region Public Methods

	/// <summary>Binds the attribute to its method; a Trigger whose method takes parameters becomes Auto.</summary>
	public void SetMethodInformation(Type aType, MethodInfo aMethod)
	{
		Type = aType;
		Method = aMethod;
		if (m_Type == EDebugType.Trigger && aMethod.GetParameters().Length > 0)
		{
			m_Type = EDebugType.Auto;
		}
	}

	public void SetValidateFunction(DebugValidateAttribute aValidate)
	{
		Validate = aValidate;
	}

	#endregion
}
