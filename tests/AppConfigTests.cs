using LorvaTor;
using LorvaTor.App;

using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The launcher's module list and a module's start, as AppLauncher uses them.
	/// </summary>
	public class AppConfigTests : EngineTest
	{
		[ Fact ]
		public void AddModule_KeepsOneModulePerType_AndGetModuleFindsIt()
		{
			AppConfig config = ScriptableObject.CreateInstance< AppConfig >();
			config.Initialize();

			config.AddModule( typeof( AudioModule ) );
			// The same type is added a second time: the assertions below require that this still
			// leaves a single module and a single name.
			config.AddModule( typeof( AudioModule ) );

			Assert.Equal( new[] { "AudioModule" }, config.ModuleNames );
			Assert.Single( config.Modules );
			Assert.Same( config.Modules[ 0 ], config.GetModule( typeof( AudioModule ) ) );
			Assert.Same( config.Modules[ 0 ], config.GetModule< AudioModule >() );
			Assert.Equal( "AudioModule", config.Modules[ 0 ].name );
			// A type that was never added gives null rather than an exception.
			Assert.Null( config.GetModule( typeof( AppConfig ) ) );
		}

		[ Fact ]
		public void RemoveModule_DropsNameAndDestroysTheModule()
		{
			AppConfig config = ScriptableObject.CreateInstance< AppConfig >();
			config.Initialize();
			config.AddModule( typeof( AudioModule ) );
			BaseModule module = config.Modules[ 0 ];

			config.RemoveModule( "AudioModule" );

			Assert.Empty( config.ModuleNames );
			Assert.Empty( config.Modules );
			// Unity's overloaded == makes a destroyed object equal null, so this checks that
			// RemoveModule destroyed the module and did not only unlist it.
			Assert.True( module == null );
		}

		[ Fact ]
		public void GlobalInit_CreatesModuleObjectUnderParent_AndSpawnsItsSingleton()
		{
			GameObject template = new GameObject( "AudioController" );
			// The template is inactive, and what GlobalInit spawns under the module's object must
			// be a separate instance of it, as the NotSame below checks.
			template.SetActive( false );
			AudioModule module = ScriptableObject.CreateInstance< AudioModule >();
			module.TypeName = "AudioModule";
			module.SingletonInstance = template;
			GameObject modules = new GameObject( "Modules" );

			module.GlobalInit( modules.transform );

			Assert.True( module.HasBeenInitialized );
			Transform moduleObj = modules.transform.Find( "AudioModule" );
			Assert.NotNull( moduleObj );
			Assert.Equal( 1, moduleObj.childCount );
			Assert.NotSame( template, moduleObj.GetChild( 0 ).gameObject );
		}
	}
}
