using LorvaTor.Variables;
using UnityEngine;

/// <summary>Arguments of a slider setting's change event: the value before and after.</summary>
public class SliderSettingsChangedArgs : ScriptableObject
{
	public float OldValue;
	public float NewValue;
}

/// <summary>Arguments of a toggle setting's change event: the value before and after.</summary>
public class ToggleSettingsChangedArgs : ScriptableObject
{
	public bool OldValue;
	public bool NewValue;
}

/// <summary>Arguments of the animation speed setting's change event: the factor before and after.</summary>
public class AnimationSpeedSettingsChangedArgs : ScriptableObject
{
	public FloatVariable OldValue;
	public FloatVariable NewValue;
}
