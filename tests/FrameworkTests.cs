using System.Collections.Generic;
using System.IO;

using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.InputModule;
using LorvaTor.Localization;
using LorvaTor.SaveModule;
using Newtonsoft.Json;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The framework's saves, texts, singletons and touches, as the game's managers use them.
	/// </summary>
	public class FrameworkTests : EngineTest
	{
		[ Fact ]
		public void LocalGameSave_RoundTripsItsEvents_AndBadFilesDoNotLoad()
		{
			LocalGameSave save = new LocalGameSave { SaveFileName = "slot1", GameSeed = 7, GameState = new GameState( null ) };
			save.GameState.Base.Events.Add( new DraftCardEvent( 1, 0 ) );
			// Two event types go in the list, so reading the file back must restore each concrete
			// type and not only the base event.
			save.GameState.Base.Events.Add( new GameActionEvent( 2, 2, 3 ) );

			save.Save();
			LocalGameSave read = MonoSingleton< SaveManager >.Instance.Load< LocalGameSave >( "slot1" );

			Assert.Equal( 7, read.GameSeed );
			Assert.IsType< DraftCardEvent >( read.GameState.Base.Events[ 0 ] );
			Assert.Equal( 3, ( (GameActionEvent) read.GameState.Base.Events[ 1 ] ).ActionType );
			// A slot with no file gives null.
			Assert.Null( MonoSingleton< SaveManager >.Instance.Load< LocalGameSave >( "missing" ) );
			Assert.Null( MonoSingleton< SaveManager >.Instance.LoadFromJson< LocalGameSave >( "{ not json" ) );
			// The same bad text gives null for a LocalGameSave but throws a JsonException for a
			// BaseConfiguration, so the two types are loaded along different paths.
			Assert.ThrowsAny< JsonException >( () => MonoSingleton< SaveManager >.Instance.LoadFromJson< BaseConfiguration >( "{ not json" ) );
		}

		[ Fact ]
		public void Localization_FallsBackToTheKey_AndFollowsTheLanguage()
		{
			List< string > changes = new List< string >();
			LocalizationInterface.OnLanguageChanged += changes.Add;
			try
			{
				LocalizationInterface.Language = "English";
				string english = LocalizationInterface.GetLocalizedText( "Popup/QuitAppConfirm" );
				LocalizationInterface.Language = "French";

				// A term the table lacks comes back as the key itself.
				Assert.Equal( "No/SuchTerm", LocalizationInterface.GetLocalizedText( "No/SuchTerm" ) );
				Assert.NotEqual( english, LocalizationInterface.GetLocalizedText( "Popup/QuitAppConfirm" ) );
				Assert.Equal( "French", changes[ changes.Count - 1 ] );
			}
			finally
			{
				LocalizationInterface.OnLanguageChanged -= changes.Add;
				// The handler is removed and the language set back to English even when an
				// assertion fails, because the language is static and shared with the other tests.
				LocalizationInterface.Language = "English";
			}
		}

		[ Fact ]
		public void Singleton_SubclassRegistersUnderItsBase()
		{
			TM_NordadexManager manager = new GameObject( "Nordadex" ).AddComponent< TM_NordadexManager >();

			// Instance of the base type finds the subclass's component.
			Assert.Same( manager, NordadexManager.Instance );
			Assert.True( MonoSingleton< NordadexManager >.IsInstantiated );
		}

		[ Fact ]
		public void InputManager_RaisesTouchDownThenUp_WithTheTouchedObject()
		{
			// Tagged MainCamera so that Camera.main finds it.
			GameObject camera = new GameObject( "Camera" ) { tag = "MainCamera" };
			camera.AddComponent< Camera >();
			GameObject tile = new GameObject( "Tile" );
			// Placed at x and y 10, the point the tap below lands on.
			tile.transform.position = new Vector3( 10, 10, 5 );
			tile.AddComponent< Collider >();
			List< string > seen = new List< string >();
			InputManager input = MonoSingleton< InputManager >.Instance;
			input.OnTouchDownTrigger += data => seen.Add( "down " + data.TouchedGameObjects[ 0 ].name );
			input.OnTouchUpTrigger += data => seen.Add( "up" );

			Input.Tap( new Vector2( 10, 10 ) );
			// Several frames so that both the down and the up of the tap are raised.
			EngineLoop.RunFrames( 3 );

			Assert.Equal( new[] { "down Tile", "up" }, seen );
		}
	}
}
