using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class SoldeLix : TypeModel
{
	#region Protocol classes

	/// <summary>
	/// Field numbers of each protocol class, by type, filled on first use.
	/// </summary>
	private static readonly Dictionary<Type, SortedList<int, FieldInfo>> protoFields = new Dictionary<Type, SortedList<int, FieldInfo>>();

	/// <summary>
	/// Writes a protocol class (com.zenmerix and the namespaces under it) or a protocol enum. These
	/// classes carry their field numbers in [ProtoMember] attributes, so this one writer serves
	/// every key that has no Write of its own; the game's own classes have theirs. An enum is its
	/// bare value, as protobuf-net writes an enum under a field header its caller wrote.
	/// </summary>
	private static void Write<T>(T a, ProtoWriter b)
	{
		if (typeof(T).IsEnum)
		{
			ProtoWriter.WriteInt32(Convert.ToInt32(a), b);
			return;
		}
		WriteFields(typeof(T), a, b);
	}

	/// <summary>
	/// Reads a protocol class or enum, merging into a when it is given and creating the instance
	/// otherwise; the counterpart of Write&lt;T&gt;.
	/// </summary>
	private static T Read<T>(T a, ProtoReader b)
	{
		return (T)(typeof(T).IsEnum ? Enum.ToObject(typeof(T), b.ReadInt32()) : ReadFields(typeof(T), a, b));
	}

	/// <summary>
	/// The numbered fields of a protocol class and its base classes; an auto-property stands for
	/// its backing field. A field with no number is refused, since writing the class would drop it.
	/// </summary>
	private static SortedList<int, FieldInfo> GetProtoFields(Type aType)
	{
		lock (protoFields)
		{
			SortedList<int, FieldInfo> fields;
			if (protoFields.TryGetValue(aType, out fields))
			{
				return fields;
			}
			fields = new SortedList<int, FieldInfo>();
			for (Type type = aType; type != null && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					MemberInfo member = field.Name.StartsWith("<") ? (MemberInfo)type.GetProperty(field.Name.Substring(1, field.Name.IndexOf('>') - 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) : field;
					ProtoMemberAttribute number = (ProtoMemberAttribute)Attribute.GetCustomAttribute(member, typeof(ProtoMemberAttribute));
					if (number == null)
					{
						throw new InvalidOperationException("SoldeLix: " + type.FullName + "." + member.Name + " has no field number");
					}
					fields.Add(number.Tag, field);
				}
			}
			protoFields[aType] = fields;
			return fields;
		}
	}

	/// <summary>
	/// Writes aValue's fields in number order. A value of a [ProtoInclude] subtype is written as
	/// that subtype's sub-item, the way protobuf-net keeps subtypes; any other type than aType is
	/// refused.
	/// </summary>
	private static void WriteFields(Type aType, object aValue, ProtoWriter aWriter)
	{
		ProtoIncludeAttribute[] includes = (ProtoIncludeAttribute[])aType.GetCustomAttributes(typeof(ProtoIncludeAttribute), false);
		ProtoIncludeAttribute include = Array.Find(includes, x => x.KnownType == aValue.GetType()) ?? Array.Find(includes, x => x.KnownType.IsInstanceOfType(aValue));
		if (include != null)
		{
			WriteValue(include.Tag, include.KnownType, aValue, aWriter);
		}
		else if (aValue.GetType() != aType)
		{
			TypeModel.ThrowUnexpectedSubtype(aType, aValue.GetType());
		}
		foreach (KeyValuePair<int, FieldInfo> field in GetProtoFields(aType))
		{
			WriteValue(field.Key, field.Value.FieldType, field.Value.GetValue(aValue), aWriter);
		}
	}

	/// <summary>
	/// Writes one field: nothing when null, a list as one entry per item (unpacked), a class as
	/// a length-prefixed sub-item.
	/// </summary>
	private static void WriteValue(int aNumber, Type aType, object aValue, ProtoWriter aWriter)
	{
		if (aValue == null)
		{
			return;
		}
		if (aValue is IList && !(aValue is byte[]))
		{
			foreach (object item in (IList)aValue)
			{
				WriteValue(aNumber, aType.GetGenericArguments()[0], item, aWriter);
			}
			return;
		}
		switch (Type.GetTypeCode(aType))
		{
		case TypeCode.Boolean:
			ProtoWriter.WriteFieldHeader(aNumber, WireType.Variant, aWriter);
			ProtoWriter.WriteBoolean((bool)aValue, aWriter);
			return;
		case TypeCode.Int32:
			ProtoWriter.WriteFieldHeader(aNumber, WireType.Variant, aWriter);
			ProtoWriter.WriteInt32(Convert.ToInt32(aValue), aWriter);
			return;
		case TypeCode.Int64:
			ProtoWriter.WriteFieldHeader(aNumber, WireType.Variant, aWriter);
			ProtoWriter.WriteInt64((long)aValue, aWriter);
			return;
		case TypeCode.Double:
			ProtoWriter.WriteFieldHeader(aNumber, WireType.Fixed64, aWriter);
			ProtoWriter.WriteDouble((double)aValue, aWriter);
			return;
		case TypeCode.String:
			ProtoWriter.WriteFieldHeader(aNumber, WireType.String, aWriter);
			ProtoWriter.WriteString((string)aValue, aWriter);
			return;
		}
		ProtoWriter.WriteFieldHeader(aNumber, WireType.String, aWriter);
		if (aValue is byte[])
		{
			ProtoWriter.WriteBytes((byte[])aValue, aWriter);
			return;
		}
		SubItemToken token = ProtoWriter.StartSubItem(aValue, aWriter);
		WriteFields(aType, aValue, aWriter);
		ProtoWriter.EndSubItem(token, aWriter);
	}

	/// <summary>
	/// Reads fields until the end of the message or sub-item, in any order, into aValue (created
	/// on the first field, or at the end when none came). Lists are appended to, in the packed or
	/// the unpacked form; unknown fields are skipped.
	/// </summary>
	private static object ReadFields(Type aType, object aValue, ProtoReader aReader)
	{
		SortedList<int, FieldInfo> fields = GetProtoFields(aType);
		int number;
		while ((number = aReader.ReadFieldHeader()) > 0)
		{
			ProtoIncludeAttribute include = Array.Find((ProtoIncludeAttribute[])aType.GetCustomAttributes(typeof(ProtoIncludeAttribute), false), x => x.Tag == number);
			if (include != null)
			{
				aValue = ReadValue(include.KnownType, include.KnownType.IsInstanceOfType(aValue) ? aValue : null, aReader);
				continue;
			}
			aValue = aValue ?? CreateInstance(aType, aReader);
			FieldInfo field;
			if (!fields.TryGetValue(number, out field))
			{
				aReader.SkipField();
				continue;
			}
			if (!typeof(IList).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(byte[]))
			{
				field.SetValue(aValue, ReadValue(field.FieldType, field.GetValue(aValue), aReader));
				continue;
			}
			IList list = (IList)field.GetValue(aValue);
			if (list == null)
			{
				list = (IList)Activator.CreateInstance(field.FieldType);
				field.SetValue(aValue, list);
			}
			Type itemType = field.FieldType.GetGenericArguments()[0];
			if (aReader.WireType == WireType.String && itemType.IsValueType)
			{
				SubItemToken token = ProtoReader.StartSubItem(aReader);
				while (ProtoReader.HasSubValue(WireType.Variant, aReader))
				{
					list.Add(ReadValue(itemType, null, aReader));
				}
				ProtoReader.EndSubItem(token, aReader);
				continue;
			}
			do
			{
				list.Add(ReadValue(itemType, null, aReader));
			}
			while (aReader.TryReadFieldHeader(number));
		}
		return aValue ?? CreateInstance(aType, aReader);
	}

	/// <summary>
	/// Reads one value of the field the reader stands on; a class is a sub-item merged into
	/// aExisting.
	/// </summary>
	private static object ReadValue(Type aType, object aExisting, ProtoReader aReader)
	{
		switch (Type.GetTypeCode(aType))
		{
		case TypeCode.Boolean:
			return aReader.ReadBoolean();
		case TypeCode.Int32:
			int number = aReader.ReadInt32();
			return aType.IsEnum ? Enum.ToObject(aType, number) : number;
		case TypeCode.Int64:
			return aReader.ReadInt64();
		case TypeCode.Double:
			return aReader.ReadDouble();
		case TypeCode.String:
			return aReader.ReadString();
		}
		if (aType == typeof(byte[]))
		{
			return ProtoReader.AppendBytes(null, aReader);
		}
		SubItemToken token = ProtoReader.StartSubItem(aReader);
		object value = ReadFields(aType, aExisting, aReader);
		ProtoReader.EndSubItem(token, aReader);
		return value;
	}

	/// <summary>
	/// Makes the instance a read fills and notes it to the reader, as the generated readers do.
	/// </summary>
	private static object CreateInstance(Type aType, ProtoReader aReader)
	{
		object created = Activator.CreateInstance(aType);
		ProtoReader.NoteObject(created, aReader);
		return created;
	}

	#endregion
}
