using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
	/// <summary>
	/// Builds what the prefabs held: a template is an object under an inactive holder (so nothing
	/// of it wakes up) carrying its class, whose serialized fields of component type are filled, by
	/// reflection, with child objects carrying that component; SceneTable gives what reflection
	/// cannot infer. Instantiate copies a template into a live object, as a prefab is copied.
	/// </summary>
	public static class TemplateBuilder
	{
		#region Attributes

		/// <summary>How deep child components get their own fields filled.</summary>
		private const int MAX_DEPTH = 2;

		/// <summary>The inactive holder of every template (kept across scene loads).</summary>
		private static Transform s_Holder;

		/// <summary>The prefab templates made for fields named ...Prefab, by their classes: one each, shared.</summary>
		private static readonly Dictionary<string, Component> s_Prefabs = new Dictionary<string, Component>();

		/// <summary>The look assets made for prefabs' fields, by class: one each, shared.</summary>
		private static readonly Dictionary<Type, ScriptableObject> s_ArtAssets = new Dictionary<Type, ScriptableObject>();

		#endregion

		#region Methods

		/// <summary>Makes the inactive holder the templates are put under.</summary>
		public static void CreateHolder()
		{
			var lHolder = new GameObject( "Prefabs" );
			lHolder.SetActive( false );
			Object.DontDestroyOnLoad( lHolder );
			s_Holder = lHolder.transform;
			s_Prefabs.Clear();
			s_ArtAssets.Clear();
		}

		/// <summary>An empty template object (a UI object: its transform a RectTransform).</summary>
		public static GameObject NewTemplate( string aName )
		{
			var lObj = new GameObject( aName );
			lObj.AddComponent<RectTransform>();
			lObj.transform.SetParent( s_Holder, false );
			return lObj;
		}

		/// <summary>A template carrying the class of that name, its fields filled.</summary>
		public static Component Build( string aName, string aClassName )
		{
			return AddFilled( NewTemplate( aName ), GameTypes.Get( aClassName ), 0 );
		}

		/// <summary>Adds the component to the object and fills its serialized fields.</summary>
		public static Component AddFilled( GameObject aObj, Type aType, int aDepth )
		{
			Component lComponent = aObj.GetComponent( aType ) ?? aObj.AddComponent( aType );
			SceneTable.BeforeFill( lComponent );
			Fill( lComponent, aDepth );
			SceneTable.AfterFill( lComponent );
			return lComponent;
		}

		/// <summary>An asset as the engine loads one: fields filled first, then Awake and OnEnable.</summary>
		public static ScriptableObject Asset( string aClassName, string aName, Action<ScriptableObject> aFill = null )
		{
			return ScriptableObject.CreateLoaded( GameTypes.Get( aClassName ), aAsset =>
			{
				aAsset.name = aName;
				FillPlain( aAsset );
				aFill?.Invoke( aAsset );
			} );
		}

		/// <summary>A child object of that name under the object (a UI object, as the prefabs' children are).</summary>
		public static GameObject Child( GameObject aParent, string aName )
		{
			var lChild = new GameObject( aName );
			lChild.AddComponent<RectTransform>();
			lChild.transform.SetParent( aParent.transform, false );
			return lChild;
		}

		/// <summary>
		/// Fills the serialized fields of the game classes of the component, from its class down to
		/// the engine's: a field already set keeps its value.
		/// </summary>
		private static void Fill( Component aComponent, int aDepth )
		{
			foreach ( FieldInfo lField in SerializedFields( aComponent.GetType() ) )
			{
				object lValue = lField.GetValue( aComponent );
				if ( lValue is Object lObject && lObject != null )
				{
					continue;
				}
				if ( SceneTable.FieldValue( aComponent, lField, out object lTableValue ) )
				{
					lField.SetValue( aComponent, lTableValue );
					continue;
				}
				Type lFieldType = lField.FieldType;
				if ( lField.Name.EndsWith( "Prefab" ) )
				{
					lField.SetValue( aComponent, PrefabValue( lField ) );
				}
				else if ( lFieldType == typeof( GameObject ) )
				{
					lField.SetValue( aComponent, PanelValue( aComponent, lField, aDepth ) );
				}
				else if ( typeof( Component ).IsAssignableFrom( lFieldType ) )
				{
					Component lChild = ChildComponent( aComponent, lField, aDepth );
					if ( lChild != null )
					{
						lField.SetValue( aComponent, lChild );
					}
				}
				else if ( typeof( ScriptableObject ).IsAssignableFrom( lFieldType ) )
				{
					lField.SetValue( aComponent, ArtAsset( lFieldType ) );
				}
				else if ( lValue == null )
				{
					lField.SetValue( aComponent, NewPlain( lFieldType ) );
				}
			}
		}

		/// <summary>
		/// The asset a prefab points at for its look (materials, element templates, images): one per class,
		/// its templates made as a field named ...Prefab would be, its materials blank. Assets that
		/// hold no such parts are data, given by the host from the data files.
		/// </summary>
		private static ScriptableObject ArtAsset( Type aType )
		{
			if ( aType.IsAbstract || aType.Assembly != GameTypes.Game )
			{
				return null;
			}
			if ( s_ArtAssets.TryGetValue( aType, out ScriptableObject lAsset ) )
			{
				return lAsset;
			}
			var lParts = new List<FieldInfo>();
			var lLists = new List<FieldInfo>();
			bool lSprites = false;
			foreach ( FieldInfo lField in SerializedFields( aType ) )
			{
				if ( lField.FieldType == typeof( Material ) || lField.FieldType == typeof( GameObject ) || typeof( Component ).IsAssignableFrom( lField.FieldType ) )
				{
					lParts.Add( lField );
				}
				else if ( IsArtList( lField.FieldType ) )
				{
					lLists.Add( lField );
				}
				else if ( lField.FieldType == typeof( Sprite ) )
				{
					// Images are blank: the sprite stays empty, the asset is made all the same.
					lSprites = true;
				}
			}
			if ( lParts.Count == 0 && lLists.Count == 0 && !lSprites )
			{
				return null;
			}
			lAsset = ScriptableObject.CreateLoaded( aType, aAsset =>
			{
				aAsset.name = aType.Name;
				s_ArtAssets[ aType ] = aAsset;
				FillPlain( aAsset );
				foreach ( FieldInfo lField in lParts )
				{
					lField.SetValue( aAsset, lField.FieldType == typeof( Material ) ? new Material( (Shader)null ) { name = lField.Name }
						: lField.FieldType == typeof( GameObject ) && !lField.Name.EndsWith( "Prefab" ) ? NewTemplate( lField.Name ) : PrefabValue( lField ) );
				}
				foreach ( FieldInfo lField in lLists )
				{
					SceneTable.FillLookSet( aAsset, lField );
				}
			} );
			return lAsset;
		}

		/// <summary>True for a list of plain entries that hold a look (a template or an image by key).</summary>
		private static bool IsArtList( Type aType )
		{
			Type lElement = aType.IsArray ? aType.GetElementType() : aType.IsGenericType && aType.GetGenericTypeDefinition() == typeof( List<> ) ? aType.GetGenericArguments()[ 0 ] : null;
			return lElement != null && lElement.Assembly == GameTypes.Game && !typeof( Object ).IsAssignableFrom( lElement ) && SerializedFields( lElement ).Any(
				f => f.FieldType == typeof( Sprite ) || f.FieldType == typeof( GameObject ) || typeof( Component ).IsAssignableFrom( f.FieldType ) );
		}

		/// <summary>
		/// A field named ...Prefab points at a template of its own (what the game instantiates):
		/// of the field's component class, or for an object field of the class the name gives
		/// (ChatControllerPrefab: ChatController; m_CardTagPrefab: CardTagUI), else an empty object. Singletons are left to
		/// the table.
		/// </summary>
		private static object PrefabValue( FieldInfo aField )
		{
			Type lType = aField.FieldType;
			if ( lType == typeof( GameObject ) )
			{
				string lName = aField.Name.Substring( 0, aField.Name.Length - "Prefab".Length );
				lName = lName.StartsWith( "m_" ) ? lName.Substring( 2 ) : lName;
				lType = GameTypes.Find( lName ) ?? GameTypes.Find( lName + "UI" );
				if ( lType == null || !typeof( Component ).IsAssignableFrom( lType ) )
				{
					return NewTemplate( aField.Name );
				}
			}
			if ( !typeof( Component ).IsAssignableFrom( lType ) || lType.IsAbstract || IsSingleton( lType ) )
			{
				return null;
			}
			Component lPrefab = Prefab( lType );
			return aField.FieldType == typeof( GameObject ) ? (object)lPrefab.gameObject : lPrefab;
		}

		/// <summary>
		/// The template of a prefab carrying that class (and the others given, on the same object),
		/// its fields filled: one for each set of classes, shared. The first class's component is returned.
		/// </summary>
		public static Component Prefab( params Type[] aTypes )
		{
			string lKey = string.Join( ",", aTypes.Select( t => t.FullName ) );
			if ( !s_Prefabs.TryGetValue( lKey, out Component lPrefab ) )
			{
				GameObject lObj = NewTemplate( aTypes[ 0 ].Name );
				lPrefab = lObj.AddComponent( aTypes[ 0 ] );
				s_Prefabs[ lKey ] = lPrefab;
				foreach ( Type lType in aTypes )
				{
					AddFilled( lObj, lType, 0 );
				}
			}
			return lPrefab;
		}

		/// <summary>
		/// The child object a field of object type points at; a field named after a component class
		/// of the game (GameSettingsPanel) holds an object carrying it, one named ...ParticleSystem
		/// an object with particles.
		/// </summary>
		private static GameObject PanelValue( Component aOwner, FieldInfo aField, int aDepth )
		{
			GameObject lChild = Child( aOwner.gameObject, aField.Name );
			Type lType = GameTypes.Find( aField.Name.StartsWith( "m_" ) ? aField.Name.Substring( 2 ) : aField.Name );
			if ( lType != null && lType.Assembly == GameTypes.Game && typeof( Component ).IsAssignableFrom( lType ) && !lType.IsAbstract
				&& !IsSingleton( lType ) && !IsScreen( lType ) && aDepth < MAX_DEPTH )
			{
				AddFilled( lChild, lType, aDepth + 1 );
			}
			else if ( aField.Name.EndsWith( "ParticleSystem" ) )
			{
				lChild.AddComponent<ParticleSystem>();
			}
			return lChild;
		}

		/// <summary>
		/// The component a field of component type points at: a child named after the field
		/// carrying it (an animator of a screen, or one named Animator, sits on the object itself,
		/// where its clips' events find the object's methods). Singletons, screens and the component's own class are
		/// prefabs of their own, left to the table.
		/// </summary>
		private static Component ChildComponent( Component aOwner, FieldInfo aField, int aDepth )
		{
			Type lType = aField.FieldType;
			if ( lType == typeof( Transform ) || lType == typeof( RectTransform ) )
			{
				return Child( aOwner.gameObject, aField.Name ).AddComponent( lType );
			}
			if ( lType.IsAbstract || IsSingleton( lType ) || IsScreen( lType ) || lType.IsAssignableFrom( aOwner.GetType() ) )
			{
				return null;
			}
			if ( lType == typeof( Animator ) && ( IsScreen( aOwner.GetType() ) || aField.Name.TrimStart( 'm', '_' ) == "Animator" ) )
			{
				return aOwner.GetComponent<Animator>() ?? aOwner.gameObject.AddComponent<Animator>();
			}
			GameObject lChild = Child( aOwner.gameObject, aField.Name );
			if ( lType.Assembly != GameTypes.Game )
			{
				return lChild.AddComponent( lType );
			}
			if ( aDepth >= MAX_DEPTH )
			{
				// Deep parts get their look assets and prefabs (shared) but no children of their own.
				Component lPart = lChild.AddComponent( lType );
				foreach ( FieldInfo lField in SerializedFields( lType ) )
				{
					if ( typeof( ScriptableObject ).IsAssignableFrom( lField.FieldType ) )
					{
						lField.SetValue( lPart, ArtAsset( lField.FieldType ) );
					}
					else if ( lField.Name.EndsWith( "Prefab" ) )
					{
						lField.SetValue( lPart, PrefabValue( lField ) );
					}
				}
				return lPart;
			}
			return AddFilled( lChild, lType, aDepth + 1 );
		}

		/// <summary>Fills the null plain fields (strings, lists, serializable classes) as the engine's deserializer does.</summary>
		public static void FillPlain( object aTarget )
		{
			foreach ( FieldInfo lField in SerializedFields( aTarget.GetType() ) )
			{
				if ( lField.GetValue( aTarget ) == null && !typeof( Object ).IsAssignableFrom( lField.FieldType ) )
				{
					lField.SetValue( aTarget, NewPlain( lField.FieldType ) );
				}
			}
		}

		/// <summary>The empty value the engine gives a serialized field of that type, or null.</summary>
		private static object NewPlain( Type aType )
		{
			if ( aType == typeof( string ) )
			{
				return string.Empty;
			}
			if ( aType.IsArray )
			{
				return Array.CreateInstance( aType.GetElementType(), 0 );
			}
			if ( aType.IsGenericType && aType.GetGenericTypeDefinition() == typeof( List<> ) )
			{
				return Activator.CreateInstance( aType );
			}
			if ( aType.IsClass && !aType.IsAbstract && aType.IsSerializable && !typeof( Object ).IsAssignableFrom( aType ) && !typeof( Delegate ).IsAssignableFrom( aType )
				&& !( aType.Namespace ?? "" ).StartsWith( "System" ) && aType.GetConstructor( Type.EmptyTypes ) != null )
			{
				object lValue = Activator.CreateInstance( aType );
				FillPlain( lValue );
				return lValue;
			}
			return null;
		}

		/// <summary>The serialized fields (public or [SerializeField], not [NonSerialized]) of the game classes of the type.</summary>
		public static IEnumerable<FieldInfo> SerializedFields( Type aType )
		{
			for ( Type lType = aType; lType != null && lType.Assembly == GameTypes.Game; lType = lType.BaseType )
			{
				foreach ( FieldInfo lField in lType.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if ( !lField.IsNotSerialized && !lField.IsInitOnly && !typeof( Delegate ).IsAssignableFrom( lField.FieldType )
						&& ( lField.IsPublic || lField.IsDefined( typeof( SerializeField ), true ) ) )
					{
						yield return lField;
					}
				}
			}
		}

		/// <summary>True for a class deriving from MonoSingleton&lt;T&gt;.</summary>
		public static bool IsSingleton( Type aType )
		{
			for ( Type lType = aType; lType != null; lType = lType.BaseType )
			{
				if ( lType.IsGenericType && lType.GetGenericTypeDefinition().Name.StartsWith( "MonoSingleton" ) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>True for a screen class (deriving from BaseScreen).</summary>
		public static bool IsScreen( Type aType )
		{
			for ( Type lType = aType; lType != null; lType = lType.BaseType )
			{
				if ( lType.Name == "BaseScreen" )
				{
					return true;
				}
			}
			return false;
		}

		#endregion
	}
}
