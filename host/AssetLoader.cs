using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Loads a data asset from its JSON file under 002_LorvaTor/Assets the way the engine fills a
	/// ScriptableObject: public and [SerializeField] fields by name; a field holding another asset
	/// (or a list of them) takes a nested object, made into that asset in turn.
	/// </summary>
	public static class AssetLoader
	{
		#region Methods

		/// <summary>The asset of that class filled from the file (a path under the Assets folder).</summary>
		public static ScriptableObject Load( string aClassName, string aRelativePath )
		{
			string lPath = Path.Combine( Application.dataPath, aRelativePath );
			return Load( GameTypes.Get( aClassName ), Path.GetFileNameWithoutExtension( lPath ), JObject.Parse( File.ReadAllText( lPath ) ) );
		}

		/// <summary>The asset of that type filled from the JSON object.</summary>
		public static ScriptableObject Load( Type aType, string aName, JObject aData )
		{
			return ScriptableObject.CreateLoaded( aType, aAsset =>
			{
				aAsset.name = (string)aData[ "name" ] ?? aName;
				TemplateBuilder.FillPlain( aAsset );
				foreach ( JProperty lProperty in aData.Properties() )
				{
					FieldInfo lField = GameTypes.Field( aType, lProperty.Name );
					if ( lField != null )
					{
						lField.SetValue( aAsset, Value( lField.FieldType, lField.Name, lProperty.Value ) );
					}
				}
			} );
		}

		/// <summary>A field's value from its JSON: assets and lists of assets made in turn, the rest converted.</summary>
		private static object Value( Type aType, string aName, JToken aToken )
		{
			if ( typeof( ScriptableObject ).IsAssignableFrom( aType ) && aToken is JObject lObject )
			{
				return Load( aType, aName, lObject );
			}
			if ( aType.IsGenericType && aType.GetGenericTypeDefinition() == typeof( System.Collections.Generic.List<> )
				&& typeof( ScriptableObject ).IsAssignableFrom( aType.GetGenericArguments()[ 0 ] ) )
			{
				var lList = (IList)Activator.CreateInstance( aType );
				foreach ( JToken lItem in aToken )
				{
					lList.Add( Value( aType.GetGenericArguments()[ 0 ], aName, lItem ) );
				}
				return lList;
			}
			return aToken.ToObject( aType );
		}

		#endregion
	}
}
