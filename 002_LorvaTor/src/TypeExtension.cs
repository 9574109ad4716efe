using System;

/// <summary>Questions on types that the debug screen's inputs ask.</summary>
public static class TypeExtension
{
	/// <summary>default(T) of the type: null for a reference type, zero for a value type.</summary>
	public static object GetDefault(Type aType)
	{
		return aType.IsValueType ? Activator.CreateInstance(aType) : null;
	}

	/// <summary>True for the integer and floating-point types.</summary>
	public static bool IsNumericType(this Type aType)
	{
		switch (Type.GetTypeCode(aType))
		{
			case TypeCode.Byte:
			case TypeCode.SByte:
			case TypeCode.Int16:
			case TypeCode.UInt16:
			case TypeCode.Int32:
			case TypeCode.UInt32:
			case TypeCode.Int64:
			case TypeCode.UInt64:
			case TypeCode.Single:
			case TypeCode.Double:
			case TypeCode.Decimal:
				return !aType.IsEnum;
			default:
				return false;
		}
	}

	/// <summary>True for the types with a fractional part.</summary>
	public static bool IsDecimal(this Type aType)
	{
		return aType == typeof(float) || aType == typeof(double) || aType == typeof(decimal);
	}
}
