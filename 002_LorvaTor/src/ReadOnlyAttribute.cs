using UnityEngine;

/// <summary>
/// Specific property attribute to be attach to a serialized field so that it cannot be modify from the inspector of Unity.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
}
