// Part of the stand-in of the game engine: JsonUtility, handing on to Newtonsoft.Json with the engine's field rules.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	/// <summary>
	/// Reads and writes JSON as the engine does: public fields and [SerializeField] private
	/// fields (not [NonSerialized] ones), never properties.
	/// </summary>
	public static class JsonUtility
	{
		private sealed class EngineFieldsResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type aType)
			{
				List<MemberInfo> lMembers = new List<MemberInfo>();
				Stack<Type> lTypes = new Stack<Type>();
				for (Type lType = aType; lType != null && lType != typeof(object); lType = lType.BaseType)
				{
					lTypes.Push(lType);
				}
				foreach (Type lType in lTypes)
				{
					foreach (FieldInfo lField in lType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!lField.IsNotSerialized && !lField.IsInitOnly && (lField.IsPublic || lField.IsDefined(typeof(SerializeField), true)))
						{
							lMembers.Add(lField);
						}
					}
				}
				return lMembers;
			}

			protected override JsonProperty CreateProperty(MemberInfo aMember, MemberSerialization aMemberSerialization)
			{
				JsonProperty lProperty = base.CreateProperty(aMember, aMemberSerialization);
				lProperty.Readable = true;
				lProperty.Writable = true;
				return lProperty;
			}
		}

		private static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			ContractResolver = new EngineFieldsResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		};

		public static string ToJson(object obj, bool prettyPrint = false)
		{
			return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
		}

		public static T FromJson<T>(string json)
		{
			return (T)FromJson(json, typeof(T));
		}

		/// <summary>
		/// Any JSON shape goes to Newtonsoft.Json here, so a top-level array or primitive is read,
		/// while Unity's JsonUtility accepts only an object for a plain class or struct.
		/// </summary>
		public static object FromJson(string json, Type type)
		{
			return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, s_Settings);
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings);
		}
	}
}
