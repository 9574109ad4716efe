using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// The card test scenes the host can start instead of the menu (Host.exe TEST_Cards or
	/// TEST_Corporations): TEST_Cards lays out every card of the all-cards deck as small and big
	/// previews (TESTCardLoader: ShowSmallCards, ShowBigCards), TEST_Corporations every corporation
	/// (TESTCorporationsLoader). A small card preview reads the current game (its replay flag, who
	/// plays), so TEST_Cards opens over a local game made as a hand makes one, against an AI.
	/// </summary>
	public static class TestScenes
	{
		/// <summary>Each scene's name and the class of its loader.</summary>
		private static readonly string[][] SCENES =
		{
			new[] { "TEST_Cards", "TESTCardLoader" },
			new[] { "TEST_Corporations", "TESTCorporationsLoader" },
		};

		/// <summary>The commands of a hand making a local game against an easy AI from the main menu.</summary>
		private static readonly string[] LOCAL_GAME =
		{
			"press MainMenuScreen.OnLocalButtonTrigger", "press GameCreationScreen.AddPlayerClick", "press GameCreationScreen.AddAIClick 0",
			"press GameCreationScreen.CreateGame",
		};

		/// <summary>Makes the scenes' loader templates and registers their builders; call with the scene's build.</summary>
		public static void Register()
		{
			foreach ( string[] lScene in SCENES )
			{
				Component lLoader = TemplateBuilder.Build( lScene[ 1 ], lScene[ 1 ] );
				if ( lLoader is TESTCorporationsLoader lCorporations )
				{
					// The corporations shown are the game's own.
					lCorporations.CorporationDataSet = (TM_CorporationDataSet)AssetLoader.Load( "TM_CorporationDataSet", "Data/Corporations.json" );
				}
				SceneManager.RegisterScene( lScene[ 0 ], () => Object.Instantiate( lLoader ).name = lScene[ 1 ] );
			}
		}

		/// <summary>
		/// Loads that test scene over the booted game (TEST_Cards over a local game) and makes it the
		/// active one; false for a name that is none of them.
		/// </summary>
		public static bool Load( Frontend aFrontend, string aScene )
		{
			if ( !SCENES.Any( s => s[ 0 ] == aScene ) )
			{
				return false;
			}
			if ( Frontend.ShownScreens().Any( s => s.GetType().Name == "GenericPopup" ) )
			{
				// The first start's tutorial offer.
				aFrontend.Execute( "press GenericPopup.DefaultNoButton" );
			}
			if ( aScene == "TEST_Cards" )
			{
				foreach ( string lCommand in LOCAL_GAME )
				{
					aFrontend.Execute( lCommand );
				}
				EngineLoop.RunUntil( () => GameManager.Instance.Game != null && GameManager.Instance.Game.GameInfo.CurrentPlayer != null, Frontend.BOOT_SECONDS );
			}
			// The scene loads on the next frame.
			SceneManager.LoadScene( aScene, LoadSceneMode.Additive );
			EngineLoop.Frame();
			SceneManager.SetActiveScene( SceneManager.GetSceneByName( aScene ) );
			return true;
		}
	}
}
