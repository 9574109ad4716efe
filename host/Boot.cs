using System;
using System.Collections;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace Host
{
	/// <summary>
	/// Builds in code what the game's scene and prefabs held, so the engine's frame loop can boot
	/// the game: the launcher with its module list, the manager and screen templates and the data
	/// assets. Tests call BuildScene too, then run frames.
	/// </summary>
	public static class Boot
	{
		#region Attributes

		/// <summary>The modules in the order the boot needs them: class, and the template its singleton is made from.</summary>
		private static readonly string[] MODULES =
		{
			"LorvaTor.LoggerModule.LoggerModule", "LorvaTor.VersionModule.VersionModule", "LorvaTor.SaveModule.SaveModule",
			"LorvaTor.ScreenModule.ScreenModule", "AudioModule", "EltaVio", "LorvaTor.AchievementModule.AchievementModule",
			"LorvaTor.TutorialModule.TutorialModule", "LorvaTor.ReporterModule.ReporterModule", "LorvaTor.SaveModule.DebugModule",
		};

		/// <summary>The settings events of the application manager and the handler each one calls.</summary>
		public static readonly string[][] SETTING_EVENTS =
		{
			new[] { "SoundVolumeEvent", "OnSoundVolumeChange" },
			new[] { "SoundVolumeReleaseEvent", "OnSoundVolumeChangeWhenRelease" },
			new[] { "MusicVolumeEvent", "OnMusicVolumeChange" },
			new[] { "MusicVolumeReleaseEvent", "OnMusicVolumeChangeWhenRelease" },
			new[] { "DisableConfirmEvent", "OnDisableConfirmChange" },
			new[] { "AutomaticallyEndTurnEvent", "OnAutomaticallyEndTurnChange" },
			new[] { "EnablePlanetShiftEvent", "OnEnablePlanetShiftChange" },
			new[] { "AnimationSpeedEvent", "OnAnimationSpeedChange" },
		};

		/// <summary>The events the prefabs raised for the analytics manager (the more-games view's opening and closing, the contact button) and the handler each one calls.</summary>
		public static readonly string[][] ANALYTICS_EVENTS =
		{
			new[] { "CrossPromoOpenedEvent", "LogCrossPromoOpened" },
			new[] { "CrossPromoClosedEvent", "LogCrossPromoClosed" },
			new[] { "CustomerSupportEvent", "LogCustomerSupportDisplayed" },
		};

		/// <summary>The tutorial's step events, raised as game events for the listeners of other prefabs.</summary>
		private static readonly string[] TUTORIAL_EVENTS = { "TutorialStepChangedEvent", "TutorialStepStartEvent", "TutorialStepEndEvent" };

		#endregion

		#region Properties

		/// <summary>A debug build (Host.exe --debug): the modules used in debug only start too.</summary>
		public static bool DebugBuild { get { return Debug.isDebugBuild; } set { Debug.isDebugBuild = value; } }

		/// <summary>The launcher object (destroyed by the game once the boot is done).</summary>
		public static GameObject Launcher { get; private set; }

		/// <summary>The launcher's module list (the AppConfig asset).</summary>
		public static LorvaTor.App.AppConfig Config { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Builds the scene: data assets, templates, then the launcher, whose Start runs the boot on
		/// the first frame. Call after EngineLoop.Reset.
		/// </summary>
		public static GameObject BuildScene()
		{
			FindGameFolder();
			SceneTable.Assets.Clear();
			AssetLoader.Clear();
			TemplateBuilder.CreateHolder();
			LoadAssets();

			// The screens and the screen manager.
			ScriptableObject lScreenMap = ScreenMap();
			Component lScreenManager = TemplateBuilder.Build( "ScreenManager", "LorvaTor.ScreenModule.ScreenManager" );
			GameTypes.Set( lScreenManager, "ScreenMap", lScreenMap );
			Component lSceneManager = TemplateBuilder.Build( "SceneManager", "LorvaTor.ScreenModule.SceneManager" );

			// The modules, each with the template of its singleton.
			var lConfig = (LorvaTor.App.AppConfig)TemplateBuilder.Asset( "LorvaTor.App.AppConfig", "AppConfig" );
			Config = lConfig;
			foreach ( string lModuleClass in MODULES )
			{
				ScriptableObject lModule = TemplateBuilder.Asset( lModuleClass, lModuleClass.Substring( lModuleClass.LastIndexOf( '.' ) + 1 ) );
				GameTypes.Set( lModule, "TypeName", lModule.name );
				FillModule( lModule, lScreenManager, lSceneManager );
				lConfig.ModuleNames.Add( lModule.name );
				lConfig.Modules.Add( (LorvaTor.BaseModule)lModule );
			}

			// The game scene: its camera, the game with its board and tiles.
			GameScene.Register();
			TestScenes.Register();

			// The scene itself: the event system, the first screen and the launcher.
			new GameObject( "EventSystem" ).AddComponent<EventSystem>();
			var lInitialScreen = new GameObject( "InitialScreen" );
			TemplateBuilder.Child( lInitialScreen, "Camera" ).AddComponent<Camera>();

			Launcher = new GameObject( "AppLauncher" );
			Launcher.SetActive( false );
			var lLauncher = Launcher.AddComponent<LorvaTor.App.AppLauncher>();
			lLauncher.AppConfig = lConfig;
			lLauncher.InitialScreen = lInitialScreen;
			lLauncher.ApplicationManagerPrefab = ApplicationManager().gameObject;
			Launcher.SetActive( true );
			return Launcher;
		}

		/// <summary>
		/// A new launch in the same process, as a second start of the program: the engine's world
		/// is cleared, the game's static fields are set back to their first values (their type
		/// initializers run again), and the scene is built anew.
		/// </summary>
		public static GameObject Relaunch()
		{
			EngineLoop.Reset();
			// The game's classes, and the generic ones they derive from as made for them (a static
			// event of RequestInputState<T> is one of each).
			Type[] lTypes = GameTypes.Game.GetTypes();
			foreach ( Type lType in lTypes.Concat( lTypes.SelectMany( t => BaseTypes( t ).Where( b => b.IsGenericType && b.Assembly == GameTypes.Game ) ) ).Distinct() )
			{
				if ( lType.ContainsGenericParameters )
				{
					continue;
				}
				foreach ( System.Reflection.FieldInfo lField in lType.GetFields( System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly ) )
				{
					if ( !lField.IsLiteral && !lField.IsInitOnly )
					{
						lField.SetValue( null, lField.FieldType.IsValueType ? Activator.CreateInstance( lField.FieldType ) : null );
					}
				}
				try
				{
					lType.TypeInitializer?.Invoke( null, null );
				}
				catch ( Exception e )
				{
					Console.Error.WriteLine( "host: static fields of " + lType.Name + " not reset: " + e.Message );
				}
			}
			return BuildScene();
		}

		private static System.Collections.Generic.IEnumerable<Type> BaseTypes( Type aType )
		{
			for ( Type lBase = aType.BaseType; lBase != null; lBase = lBase.BaseType )
			{
				yield return lBase;
			}
		}

		/// <summary>
		/// The engine finds the game's Assets folder from the current folder upward; when run from
		/// elsewhere, the folder of the checkout holding this program becomes the current one.
		/// </summary>
		private static void FindGameFolder()
		{
			foreach ( string lStart in new[] { Directory.GetCurrentDirectory(), Path.GetDirectoryName( typeof( Boot ).Assembly.Location ) } )
			{
				for ( var lDir = new DirectoryInfo( lStart ); lDir != null; lDir = lDir.Parent )
				{
					if ( Directory.Exists( Path.Combine( lDir.FullName, "002_LorvaTor", "Assets" ) ) )
					{
						if ( lStart != Directory.GetCurrentDirectory() )
						{
							Directory.SetCurrentDirectory( lDir.FullName );
						}
						return;
					}
				}
			}
		}

		/// <summary>The data sets under 002_LorvaTor/Assets the boot needs, and the settings events.</summary>
		private static void LoadAssets()
		{
			foreach ( string lEvent in SETTING_EVENTS.Concat( ANALYTICS_EVENTS ).Select( e => e[ 0 ] ).Concat( TUTORIAL_EVENTS ) )
			{
				SceneTable.Assets[ lEvent ] = TemplateBuilder.Asset( "LorvaTor.Events.GameEvent", lEvent );
			}
			// Each speed is a FloatVariable asset; the list keeps them in the order the picker steps through.
			JArray lSpeeds = JArray.Parse( File.ReadAllText( Path.Combine( Application.dataPath, "Variables", "AnimationSpeedList.json" ) ) );
			ScriptableObject lList = TemplateBuilder.Asset( "LorvaTor.Variables.FloatVariableList", "AnimationSpeedList" );
			var lItems = (IList)GameTypes.GetValue( lList, "List" );
			foreach ( JObject lSpeed in lSpeeds )
			{
				lItems.Add( TemplateBuilder.Asset( "LorvaTor.Variables.FloatVariable", (string)lSpeed[ "name" ],
					a => GameTypes.Set( a, "Value", (float)lSpeed[ "Value" ] ) ) );
			}
			SceneTable.Assets[ "AnimationSpeedList" ] = lList;
		}

		/// <summary>The screen map: every screen's template and layer.</summary>
		private static ScriptableObject ScreenMap()
		{
			return TemplateBuilder.Asset( "LorvaTor.ScreenModule.ScreenMap", "ScreenMap", aMap =>
			{
				var lList = (IList)GameTypes.GetValue( aMap, "ScreenList" );
				Type lElementType = GameTypes.Get( "LorvaTor.ScreenModule.ScreenElement" );
				foreach ( string[] lScreen in SceneTable.Screens )
				{
					object lElement = Activator.CreateInstance( lElementType, GameTypes.Enum( "EScreen", lScreen[ 0 ] ) );
					GameTypes.Set( lElement, "ScreenLayer", GameTypes.Enum( "EScreenLayer", lScreen[ 2 ] ) );
					GameTypes.Set( lElement, "ScreenObj", ScreenTemplate( lScreen[ 0 ], lScreen[ 1 ] ) );
					lList.Add( lElement );
				}
			} );
		}

		/// <summary>A screen's template: its class, filled by reflection, with the camera the transition renders.</summary>
		private static GameObject ScreenTemplate( string aScreen, string aClass )
		{
			Component lScreen = TemplateBuilder.Build( aScreen, aClass );
			if ( lScreen.GetComponentInChildren<Camera>( true ) == null )
			{
				TemplateBuilder.Child( lScreen.gameObject, "Camera" ).AddComponent<Camera>();
			}
			return lScreen.gameObject;
		}

		/// <summary>Gives each module what its asset held: the singleton template and its settings.</summary>
		private static void FillModule( ScriptableObject aModule, Component aScreenManager, Component aSceneManager )
		{
			switch ( aModule.name )
			{
				case "LoggerModule":
					// Errors of every kind are logged; the masks pick which kinds.
					GameTypes.Set( aModule, "LogMaskValue", System.Enum.ToObject( GameTypes.Get( "ELogType" ), 0 ) );
					break;
				case "VersionModule":
					SetSingleton( aModule, TemplateBuilder.Build( "VersionManager", "LorvaTor.VersionModule.VersionManager" ) );
					break;
				case "SaveModule":
					SetSingleton( aModule, TemplateBuilder.Build( "SaveManager", "LorvaTor.SaveModule.SaveManager" ) );
					break;
				case "ScreenModule":
					SetSingleton( aModule, aScreenManager );
					GameTypes.Set( aModule, "UseSceneManager", true );
					GameTypes.Set( aModule, "SceneManager", aSceneManager.gameObject );
					GameTypes.Set( aModule, "SceneMap", SceneMap() );
					break;
				case "AudioModule":
					SetSingleton( aModule, TemplateBuilder.Build( "AudioController", "AudioController" ) );
					break;
				case "EltaVio":
					Component lNordadex = TemplateBuilder.Build( "NordadexManager", "TM_NordadexManager" );
					GameTypes.Set( lNordadex, "m_ConnectionStateMachine", ConnectionStateMachine() );
					GameTypes.Set( aModule, "NordadexManagerPrefab", lNordadex.gameObject );
					break;
				case "AchievementModule":
					Component lAchievements = TemplateBuilder.Build( "AchievementManager", "LorvaTor.AchievementModule.AchievementManager" );
					GameTypes.Set( lAchievements, "m_AchievementDataSet", AssetLoader.Load( "LorvaTor.AchievementModule.AchievementDataSet", "Data/AchievementDataSet.json" ) );
					SetSingleton( aModule, lAchievements );
					break;
				case "TutorialModule":
					Component lTutorials = TemplateBuilder.Build( "TutorialManager", "TM_TutorialManager" );
					GameTypes.Set( lTutorials, "AvailableTutorialList", AssetLoader.Load( "LorvaTor.TutorialModule.TutorialList", "Data/Tutorials.json" ) );
					SetSingleton( aModule, lTutorials );
					break;
				case "ReporterModule":
					// The log viewer, as the debug screen: in a debug build only.
					Component lReporter = TemplateBuilder.Build( "ReporterPrefab", "Reporter" );
					Resources.Register( "ReporterPrefab", lReporter.gameObject );
					GameTypes.Set( aModule, "UseInDebugOnly", true );
					break;
				case "DebugModule":
					// A release build leaves the debug screen out; a debug build keeps it.
					GameTypes.Set( aModule, "UseInDebugOnly", true );
					break;
			}
		}

		private static void SetSingleton( ScriptableObject aModule, Component aTemplate )
		{
			GameTypes.Set( aModule, "SingletonInstance", aTemplate.gameObject );
		}

		/// <summary>The scene map: the game scene's name.</summary>
		private static ScriptableObject SceneMap()
		{
			return TemplateBuilder.Asset( "LorvaTor.ScreenModule.SceneMap", "SceneMap", aMap =>
			{
				var lList = (IList)GameTypes.GetValue( aMap, "SceneList" );
				object lElement = Activator.CreateInstance( GameTypes.Get( "LorvaTor.ScreenModule.SceneElement" ) );
				GameTypes.Set( lElement, "SceneType", GameTypes.Enum( "EScene", "Gamescene" ) );
				GameTypes.Set( lElement, "SceneName", "Gamescene" );
				lList.Add( lElement );
			} );
		}

		/// <summary>The sign-in's state machine (signed out, signing in, signed in), from its data.</summary>
		private static ScriptableObject ConnectionStateMachine()
		{
			return AssetLoader.Load( "LorvaTor.StateMachine.SimpleStateMachine", "Data/Connection.json" );
		}

		/// <summary>
		/// The application manager's template: its data assets, the manager templates it makes,
		/// and one listener per settings event joined to its handler.
		/// </summary>
		private static Component ApplicationManager()
		{
			Component lManager = TemplateBuilder.Build( "ApplicationManager", "ApplicationManager" );
			GameTypes.Set( lManager, "OnlineVersion", TemplateBuilder.Asset( "OnlineVersion", "OnlineVersion" ) );
			GameTypes.Set( lManager, "m_AnimationSpeedList", SceneTable.Assets[ "AnimationSpeedList" ] );
			Component lGameManager = TemplateBuilder.Build( "GameManager", "GameManager" );
			GameTypes.Set( lGameManager, "DataSet", AssetLoader.Load( "TM_GameDataSet", "Data/GameDataSet.json" ) );
			GameTypes.Set( lGameManager, "DeckMap", AssetLoader.Load( "DeckMap", "Data/DeckMap.json" ) );
			GameTypes.Set( lManager, "GameManagerPrefab", lGameManager );
			GameTypes.Set( lManager, "AmplitudeManagerPrefab", AmplitudeManager() );
			GameTypes.Set( lManager, "OneSignalManagerPrefab", TemplateBuilder.Build( "OneSignalManager", "OneSignalManager" ) );
			GameTypes.Set( lManager, "SaveGamesManagerPrefab", TemplateBuilder.Build( "SaveGameManager", "SaveGameManager" ) );
			// The keyboard shortcuts a screen may turn off: none are bound here.
			Component lShortcuts = TemplateBuilder.AddFilled( lManager.gameObject, GameTypes.Get( "LorvaTor.InputMapping.ShortcutDisablerManager" ), 0 );
			GameTypes.Set( lShortcuts, "ShortcutList", TemplateBuilder.Asset( "LorvaTor.InputMapping.InputShortcutList", "ShortcutList" ) );
			foreach ( string[] lEvent in SETTING_EVENTS )
			{
				GameTypes.Set( lManager, lEvent[ 0 ], SceneTable.Assets[ lEvent[ 0 ] ] );
				SceneTable.Listener( lManager, lEvent[ 0 ], lEvent[ 1 ] );
			}
			return lManager;
		}

		/// <summary>The analytics manager's template, with the game's analytics manager beside it.</summary>
		private static Component AmplitudeManager()
		{
			Component lManager = TemplateBuilder.Build( "AmplitudeManager", "AmplitudeManager" );
			TemplateBuilder.AddFilled( lManager.gameObject, GameTypes.Get( "TM_AmplitudeManager" ), 0 );
			return lManager;
		}

		#endregion
	}
}
