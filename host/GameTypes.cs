using System;
using System.Linq;
using System.Reflection;

namespace Host
{
	/// <summary>
	/// Finds the game's classes by name in its assembly, as the scene file names them; the host
	/// builds and runs only those that are in the build.
	/// </summary>
	public static class GameTypes
	{
		#region Attributes

		/// <summary>The game assembly (one assembly: the scripts find their types in it).</summary>
		public static readonly Assembly Game = typeof( LorvaTor.App.AppConfig ).Assembly;

		/// <summary>The engine stand-in's assembly.</summary>
		public static readonly Assembly Engine = typeof( UnityEngine.Object ).Assembly;

		#endregion

		#region Methods

		/// <summary>The type of that full or short name in the game or the engine, or null.</summary>
		public static Type Find( string aName )
		{
			Type lType = Game.GetType( aName ) ?? Engine.GetType( aName );
			if ( lType != null )
			{
				return lType;
			}
			return Game.GetTypes().FirstOrDefault( t => t.Name == aName && !t.IsNested )
				?? Engine.GetTypes().FirstOrDefault( t => t.Name == aName && t.IsPublic );
		}

		/// <summary>The type of that name; throws when it is not in the build.</summary>
		public static Type Get( string aName )
		{
			Type lType = Find( aName );
			if ( lType == null )
			{
				throw new InvalidOperationException( "Type " + aName + " is not in the build." );
			}
			return lType;
		}

		/// <summary>The instance field of that name on the type or a base type (private ones too), or null.</summary>
		public static FieldInfo Field( Type aType, string aName )
		{
			for ( Type lType = aType; lType != null; lType = lType.BaseType )
			{
				FieldInfo lField = lType.GetField( aName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				if ( lField != null )
				{
					return lField;
				}
			}
			return null;
		}

		/// <summary>Sets the serialized field of that name, as the scene file holds its value.</summary>
		public static void Set( object aTarget, string aName, object aValue )
		{
			FieldInfo lField = Field( aTarget.GetType(), aName );
			if ( lField == null )
			{
				throw new MissingFieldException( aTarget.GetType().Name, aName );
			}
			lField.SetValue( aTarget, aValue );
		}

		/// <summary>The value of the field of that name.</summary>
		public static object GetValue( object aTarget, string aName )
		{
			FieldInfo lField = Field( aTarget.GetType(), aName );
			return lField == null ? null : lField.GetValue( aTarget );
		}

		/// <summary>The enum value of that name.</summary>
		public static object Enum( string aEnumType, string aValue )
		{
			return System.Enum.Parse( Get( aEnumType ), aValue );
		}

		#endregion
	}
}
