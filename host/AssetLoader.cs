using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Loads a data asset from its JSON file under 002_LorvaTor/Assets the way the engine fills a
	/// ScriptableObject: public and [SerializeField] fields by name. A field holding another asset
	/// (or a list of them) takes a nested object, made into that asset in turn ("$class" names its
	/// class where the field's is a base class), a file name ending in .json (that file's asset),
	/// or the name of an asset defined elsewhere in the same file (a reference, as the engine's
	/// files point at one asset from several places). Plain serializable classes are filled the
	/// same way.
	/// </summary>
	public static class AssetLoader
	{
		#region Attributes

		/// <summary>The assets of the file being loaded, by name, for the references.</summary>
		private static Dictionary<string, ScriptableObject> s_Named;

		/// <summary>The references to set once the whole file is loaded.</summary>
		private static List<Action> s_References;

		/// <summary>The assets loaded from files, by path: a file is one asset, however often it is named.</summary>
		private static readonly Dictionary<string, ScriptableObject> s_Files = new Dictionary<string, ScriptableObject>();

		#endregion

		#region Methods

		/// <summary>Forgets the assets loaded from files (a new launch loads them anew).</summary>
		public static void Clear()
		{
			s_Files.Clear();
		}

		/// <summary>The asset of that class filled from the file (a path under the Assets folder).</summary>
		public static ScriptableObject Load( string aClassName, string aRelativePath )
		{
			return LoadFile( GameTypes.Get( aClassName ), aRelativePath );
		}

		/// <summary>The asset of the file, of that type unless the file names its class; loaded once.</summary>
		private static ScriptableObject LoadFile( Type aType, string aRelativePath )
		{
			if ( s_Files.TryGetValue( aRelativePath, out ScriptableObject lLoaded ) )
			{
				return lLoaded;
			}
			Dictionary<string, ScriptableObject> lOuterNamed = s_Named;
			List<Action> lOuterReferences = s_References;
			s_Named = new Dictionary<string, ScriptableObject>();
			s_References = new List<Action>();
			try
			{
				string lPath = Path.Combine( Application.dataPath, aRelativePath );
				ScriptableObject lAsset = Load( aType, Path.GetFileNameWithoutExtension( lPath ), JObject.Parse( File.ReadAllText( lPath ) ) );
				s_Files[ aRelativePath ] = lAsset;
				foreach ( Action lReference in s_References )
				{
					lReference();
				}
				return lAsset;
			}
			finally
			{
				s_Named = lOuterNamed;
				s_References = lOuterReferences;
			}
		}

		/// <summary>The asset of that type (or of the class the object names) filled from the JSON object.</summary>
		private static ScriptableObject Load( Type aType, string aName, JObject aData )
		{
			Type lType = aData[ "$class" ] != null ? GameTypes.Get( (string)aData[ "$class" ] ) : aType;
			return ScriptableObject.CreateLoaded( lType, aAsset =>
			{
				aAsset.name = (string)aData[ "name" ] ?? aName;
				s_Named[ aAsset.name ] = aAsset;
				TemplateBuilder.FillPlain( aAsset );
				Fill( aAsset, aData );
			} );
		}

		/// <summary>Sets the fields of the object named in the JSON object.</summary>
		private static void Fill( object aTarget, JObject aData )
		{
			foreach ( JProperty lProperty in aData.Properties() )
			{
				FieldInfo lField = GameTypes.Field( aTarget.GetType(), lProperty.Name );
				if ( lField != null )
				{
					Set( lField.FieldType, lProperty.Value, v => lField.SetValue( aTarget, v ) );
				}
			}
		}

		/// <summary>
		/// Hands the value of the JSON to the setter: assets, plain classes and lists made in turn,
		/// a reference set once the file is loaded, the rest converted.
		/// </summary>
		private static void Set( Type aType, JToken aToken, Action<object> aSetter )
		{
			if ( typeof( ScriptableObject ).IsAssignableFrom( aType ) && aToken.Type == JTokenType.String )
			{
				string lName = (string)aToken;
				if ( lName.EndsWith( ".json" ) )
				{
					aSetter( LoadFile( aType, lName ) );
				}
				else
				{
					s_References.Add( () => aSetter( s_Named.TryGetValue( lName, out ScriptableObject lAsset ) ? lAsset
						: throw new InvalidDataException( "No asset named " + lName + " in the file." ) ) );
				}
				return;
			}
			aSetter( Value( aType, aToken ) );
		}

		/// <summary>A value made from its JSON (references in it set later).</summary>
		private static object Value( Type aType, JToken aToken )
		{
			if ( aToken.Type == JTokenType.Null )
			{
				return null;
			}
			if ( typeof( ScriptableObject ).IsAssignableFrom( aType ) && aToken is JObject lAsset )
			{
				return Load( aType, aType.Name, lAsset );
			}
			Type lElementType = aType.IsArray ? aType.GetElementType()
				: aType.IsGenericType && aType.GetGenericTypeDefinition() == typeof( List<> ) ? aType.GetGenericArguments()[ 0 ] : null;
			if ( lElementType != null && aToken is JArray lItems )
			{
				var lList = (IList)Activator.CreateInstance( typeof( List<> ).MakeGenericType( lElementType ) );
				for ( int i = 0; i < lItems.Count; i++ )
				{
					lList.Add( lElementType.IsValueType ? Activator.CreateInstance( lElementType ) : null );
					int lIndex = i;
					Set( lElementType, lItems[ i ], v => lList[ lIndex ] = v );
				}
				if ( !aType.IsArray )
				{
					return lList;
				}
				Array lArray = Array.CreateInstance( lElementType, lList.Count );
				lList.CopyTo( lArray, 0 );
				return lArray;
			}
			if ( aToken is JObject lObject && aType.IsClass && aType.Assembly == GameTypes.Game && !typeof( UnityEngine.Object ).IsAssignableFrom( aType ) )
			{
				// The engine's deserializer makes an object without a parameterless constructor uninitialized.
				object lPlain = aType.GetConstructor( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null ) != null
					? Activator.CreateInstance( aType, true ) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject( aType );
				TemplateBuilder.FillPlain( lPlain );
				Fill( lPlain, lObject );
				return lPlain;
			}
			return aToken.ToObject( aType );
		}

		#endregion
	}
}
