/*
 * Marks a method as the validator of the cheat whose Title equals CheatName. DebugScreen fills
 * Type and Method by reflection and attaches the validator to that cheat.
 */
using System;
using System.Reflection;
#pragma warning disable CS0659
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class DebugValidateAttribute : Attribute
{
    public DebugValidateAttribute(string aCheatName)
    {
        CheatName = aCheatName;
    }

    #region Properties

    public string CheatName { get; private set; }
    public Type Type { get; private set; }
    public MethodInfo Method { get; private set; }

    #endregion

    public void SetMethodInformation(Type aType, MethodInfo aMethod)
    {
        Type = aType;
        Method = aMethod;
    }
}
