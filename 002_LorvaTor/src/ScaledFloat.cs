/*
 * A float whose stored base value is passed through an optional scaler function when read; with no
 * scaler, the base value is returned unchanged. Only the base value is serialized, so after Unity
 * loads the struct the scaler is null until code sets it.
 */
using System;
using UnityEngine;

[Serializable]
public struct ScaledFloat
{
	[SerializeField] private float BaseValue;
	public Func<float, float> Scaler { get; set; }

	public ScaledFloat(Func<float, float> aScaler) : this(0, aScaler) { }
	
	public ScaledFloat(float aValue, Func<float, float> aScaler)
	{
		BaseValue = aValue;
		Scaler = aScaler;
	}

	public ScaledFloat(ScaledFloat aOther)
	{
		BaseValue = aOther.BaseValue;
		Scaler = aOther.Scaler;
	}

	public float Value => Scaler != null ? Scaler.Invoke(BaseValue) : BaseValue;
	public void ChangeBaseValue(float aValue) => BaseValue = aValue;

	public static implicit operator float(ScaledFloat aScaledFloat) => aScaledFloat.Value;

	#region Operators

	/// <summary>
	/// Arithmetic combines the unscaled base values and keeps the left operand's scaler. For
	/// example, base 2 with x*10 plus base 3 with x+1 gives base 5 and a Value of 50.
	/// </summary>
	public static ScaledFloat operator +(ScaledFloat aLeftValue, ScaledFloat aRightValue) => new ScaledFloat(aLeftValue.BaseValue + aRightValue.BaseValue, aLeftValue.Scaler);
	
	public static ScaledFloat operator -(ScaledFloat aLeftValue, ScaledFloat aRightValue) => new ScaledFloat(aLeftValue.BaseValue - aRightValue.BaseValue, aLeftValue.Scaler);
	
	public static ScaledFloat operator *(ScaledFloat aLeftValue, ScaledFloat aRightValue) => new ScaledFloat(aLeftValue.BaseValue * aRightValue.BaseValue, aLeftValue.Scaler);

	public static ScaledFloat operator /(ScaledFloat aLeftValue, ScaledFloat aRightValue) => new ScaledFloat(aLeftValue.BaseValue / aRightValue.BaseValue, aLeftValue.Scaler);

	#endregion
}
