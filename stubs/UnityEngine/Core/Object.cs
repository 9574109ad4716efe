// Part of the stand-in of the game engine: UnityEngine.Object (the engine's "fake null", Instantiate as a
// deep copy of a template, Destroy deferred to the end of the frame, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object. A destroyed object compares equal to null and is false as a bool,
	/// as scripts of the engine expect.
	/// </summary>
	public class Object
	{
		#region Fields
		private static int s_NextId;
		/// <summary>Every live object by instance id (creation order), for Find and EngineLoop.Reset.</summary>
		internal static readonly SortedDictionary<int, Object> s_Live = new SortedDictionary<int, Object>();
		private string m_Name = "";
		private readonly int m_InstanceId;
		internal bool m_Destroyed;
		/// <summary>Set while the object is being destroyed, so no message revives it.</summary>
		internal bool m_Dying;
		#endregion

		public Object()
		{
			m_InstanceId = ++s_NextId;
			s_Live[m_InstanceId] = this;
		}

		#region Name and identity
		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return m_Name;
		}

		internal virtual void SetName(string aName)
		{
			m_Name = aName;
		}

		public int GetInstanceID()
		{
			return m_InstanceId;
		}

		public override string ToString()
		{
			return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
		}

		public override int GetHashCode()
		{
			return m_InstanceId;
		}

		public override bool Equals(object aOther)
		{
			if (aOther == null || aOther is Object)
			{
				return this == (Object)aOther;
			}
			return false;
		}
		#endregion

		#region Fake null
		/// <summary>True when the reference is null or the object was destroyed.</summary>
		internal static bool IsNull(Object aObj)
		{
			return ReferenceEquals(aObj, null) || aObj.m_Destroyed;
		}

		public static bool operator ==(Object aX, Object aY)
		{
			bool lXNull = IsNull(aX);
			bool lYNull = IsNull(aY);
			if (lXNull || lYNull)
			{
				return lXNull && lYNull;
			}
			return ReferenceEquals(aX, aY);
		}

		public static bool operator !=(Object aX, Object aY)
		{
			return !(aX == aY);
		}

		public static implicit operator bool(Object aObj)
		{
			return !IsNull(aObj);
		}
		#endregion

		#region Instantiate
		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Cloner.Clone(original, parent, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, null, false, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return Cloner.Clone(original, parent, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, false, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, parent, false, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, null, false, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, parent, true, position, rotation);
		}
		#endregion

		#region Destroy
		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>Destroys the object at the end of the first frame after the delay (scaled time).</summary>
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
			{
				EngineLoop.ScheduleDestroy(obj, t);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			EngineLoop.DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			EngineLoop.DestroyNow(obj);
		}

		/// <summary>Keeps the root object of the target when the scene changes.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject lGo = target as GameObject ?? (target as Component)?.gameObject;
			if (lGo != null)
			{
				lGo.transform.root.gameObject.m_DontDestroyOnLoad = true;
			}
		}
		#endregion

		#region Find
		/// <summary>Live objects of the type; components and game objects only when active in the hierarchy.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return s_Live.Values.Where(o => !o.m_Destroyed && type.IsInstanceOfType(o) && IsFindable(o)).ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			return s_Live.Values.FirstOrDefault(o => !o.m_Destroyed && type.IsInstanceOfType(o) && IsFindable(o));
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		private static bool IsFindable(Object aObj)
		{
			GameObject lGo = aObj as GameObject ?? (aObj as Component)?.gameObject;
			return lGo == null || lGo.activeInHierarchy;
		}
		#endregion
	}

	/// <summary>
	/// Copies a template the way the engine does: the whole hierarchy and its components, with public and
	/// [SerializeField] fields copied, [Serializable] plain objects, lists and arrays deep-copied, and
	/// references to objects inside the copied hierarchy pointed at the copies (others shared).
	/// </summary>
	internal static class Cloner
	{
		private const int MaxDepth = 10;

		public static Object Clone(Object aOriginal, Transform aParent, bool aWorldStays, Vector3? aPosition, Quaternion? aRotation)
		{
			if (Object.IsNull(aOriginal))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject lSource = aOriginal as GameObject ?? (aOriginal as Component)?.gameObject;
			if (lSource == null)
			{
				return CloneAsset(aOriginal);
			}
			var lMap = new Dictionary<Object, Object>();
			GameObject lCopy = CopyHierarchy(lSource, lMap);
			foreach (KeyValuePair<Object, Object> lPair in lMap.ToList())
			{
				if (lPair.Key is Component && !(lPair.Key is Transform))
				{
					CopyFields(lPair.Key, lPair.Value, lMap, 0);
				}
			}
			lCopy.name = lSource.name + "(Clone)";
			Transform lTransform = lCopy.transform;
			if (aParent != null)
			{
				lTransform.SetParentCore(aParent, aWorldStays);
			}
			if (aPosition.HasValue)
			{
				lTransform.position = aPosition.Value;
				lTransform.rotation = aRotation.Value;
			}
			Lifecycle.RefreshTree(lCopy);
			return lMap[aOriginal];
		}

		/// <summary>Copies a non-scene object (a ScriptableObject, a TextAsset...): fields copied, references shared.</summary>
		private static Object CloneAsset(Object aOriginal)
		{
			var lCopy = (Object)Activator.CreateInstance(aOriginal.GetType(), true);
			CopyFields(aOriginal, lCopy, new Dictionary<Object, Object>(), 0);
			lCopy.name = aOriginal.name + "(Clone)";
			(lCopy as ScriptableObject)?.Load();
			return lCopy;
		}

		private static GameObject CopyHierarchy(GameObject aSource, Dictionary<Object, Object> aMap)
		{
			var lGo = new GameObject(aSource.name);
			if (aSource.transform is RectTransform)
			{
				lGo.ReplaceTransform();
			}
			lGo.m_ActiveSelf = aSource.m_ActiveSelf;
			lGo.layer = aSource.layer;
			lGo.tag = aSource.tag;
			aMap[aSource] = lGo;
			aMap[aSource.transform] = lGo.transform;
			lGo.transform.CopyFrom(aSource.transform);
			foreach (Component lComponent in aSource.m_Components)
			{
				if (!(lComponent is Transform) && !lComponent.m_Destroyed)
				{
					var lNew = (Component)Activator.CreateInstance(lComponent.GetType(), true);
					lGo.Attach(lNew);
					aMap[lComponent] = lNew;
				}
			}
			foreach (Transform lChild in aSource.transform.m_Children)
			{
				GameObject lChildCopy = CopyHierarchy(lChild.gameObject, aMap);
				lChildCopy.transform.SetParentCore(lGo.transform, false);
			}
			return lGo;
		}

		/// <summary>Copies the serialized fields of every class from the runtime type down to (not incl.) Object.</summary>
		internal static void CopyFields(object aSource, object aTarget, Dictionary<Object, Object> aMap, int aDepth)
		{
			for (Type lType = aSource.GetType(); lType != null && lType != typeof(Object) && lType != typeof(object); lType = lType.BaseType)
			{
				bool lEngine = lType.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo lField in lType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsSerialized(lField, lEngine) && TryCopy(lField.GetValue(aSource), aMap, aDepth, out object lValue))
					{
						lField.SetValue(aTarget, lValue);
					}
				}
			}
		}

		/// <summary>
		/// Public and [SerializeField] fields of game types; every field of engine stand-in types, but
		/// never [NonSerialized] ones nor delegates.
		/// </summary>
		private static bool IsSerialized(FieldInfo aField, bool aEngine)
		{
			if (aField.IsNotSerialized || typeof(Delegate).IsAssignableFrom(aField.FieldType))
			{
				return false;
			}
			if (aEngine)
			{
				return true;
			}
			return !aField.IsInitOnly && (aField.IsPublic || aField.IsDefined(typeof(SerializeField), true));
		}

		/// <summary>A game's serializable struct: copied field by field, so the objects it holds are mapped to the copies.</summary>
		private static bool IsGameStruct(Type aType)
		{
			return !aType.IsPrimitive && !aType.IsEnum && aType.IsSerializable && aType.Assembly != typeof(Object).Assembly && !(aType.Namespace ?? "").StartsWith("System");
		}

		private static bool TryCopy(object aValue, Dictionary<Object, Object> aMap, int aDepth, out object aCopy)
		{
			aCopy = aValue;
			if (aValue == null || aValue is string || (aValue.GetType().IsValueType && !IsGameStruct(aValue.GetType())))
			{
				return true;
			}
			if (aValue is Object lObj)
			{
				if (aMap.TryGetValue(lObj, out Object lMapped))
				{
					aCopy = lMapped;
				}
				return true;
			}
			if (aValue is Delegate || aDepth >= MaxDepth)
			{
				return false;
			}
			Type lType = aValue.GetType();
			if (aValue is Array lArray)
			{
				Array lNew = Array.CreateInstance(lType.GetElementType(), lArray.Length);
				for (int i = 0; i < lArray.Length; i++)
				{
					if (TryCopy(lArray.GetValue(i), aMap, aDepth + 1, out object lItem))
					{
						lNew.SetValue(lItem, i);
					}
				}
				aCopy = lNew;
				return true;
			}
			if (lType.IsGenericType && lType.GetGenericTypeDefinition() == typeof(List<>))
			{
				var lNew = (IList)Activator.CreateInstance(lType);
				foreach (object lItem in (IList)aValue)
				{
					lNew.Add(TryCopy(lItem, aMap, aDepth + 1, out object lItemCopy) ? lItemCopy : null);
				}
				aCopy = lNew;
				return true;
			}
			if (lType.IsSerializable && !(lType.Namespace ?? "").StartsWith("System"))
			{
				object lNew;
				try
				{
					lNew = Activator.CreateInstance(lType, true);
				}
				catch (MissingMethodException)
				{
					lNew = FormatterServices.GetUninitializedObject(lType);
				}
				CopyFields(aValue, lNew, aMap, aDepth + 1);
				aCopy = lNew;
				return true;
			}
			return false;
		}
	}
}
