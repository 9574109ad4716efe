/*
 * Asset that lists the app's modules by type name in ModuleNames and as instances in Modules.
 * AddModule keeps both lists in step and skips duplicates, and AppLauncher initializes Modules at
 * startup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


namespace LorvaTor.App
{
	[ System.Serializable ]
	public class AppConfig : ScriptableObject
	{
		#region Attributes

		public List<string>		ModuleNames = new List<string>();
		[ SerializeField ]
		public List<BaseModule>	Modules = new List<BaseModule>();

		#endregion

		#region METHODS

		public AppConfig() { }

		public void Initialize()
		{
			this.ModuleNames = new List<string>();
			this.Modules = new List<BaseModule>();
		}

		public void AddModule( Type aModuleType )
		{
			if ( !this.ModuleNames.Contains( aModuleType.Name ) )
			{
				this.ModuleNames.Add( aModuleType.Name );
			}

			if ( !this.Modules.Exists( m => m.GetType() == aModuleType ) )
			{
				BaseModule newModule = CreateInstance( aModuleType ) as BaseModule;
				// GetModule(Type) matches TypeName and RemoveModule matches the object name, so
				// both get the bare type name.
				newModule.TypeName = aModuleType.Name;
				this.Modules.Add( newModule );
				newModule.name = aModuleType.Name;
			}
		}

		public void RemoveModule( string aModuleName )
		{
			if ( this.ModuleNames.Contains( aModuleName ) )
			{
				this.ModuleNames.Remove( aModuleName );
			}

			for ( int i = 0; i < this.Modules.Count; ++i )
			{
				if ( this.Modules[i].name == aModuleName )
				{
					BaseModule found = this.Modules[ i ];
					this.Modules.RemoveAt( i );
					// The true flag lets Unity destroy the module even when it is stored as an
					// asset.
					DestroyImmediate( found, true );
				}
			}
		}

		public BaseModule GetModule( Type aModuleType )
		{
			// Matches the short type name only, while GetModule<T> needs the exact runtime type,
			// so subclasses of T are not found.
			foreach ( BaseModule module in this.Modules )
				if ( module.TypeName == aModuleType.Name )
					return module;

			return null;
		}

		public T GetModule<T>()
		{
			foreach ( BaseModule module in this.Modules )
				if ( module.GetType() == typeof( T ) )
					return (T) (object) module;

			return default(T);
		}

		#endregion
	}
}
