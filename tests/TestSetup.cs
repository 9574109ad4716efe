using System;
using System.IO;
using System.Linq;

using Host;

using UnityEngine;
using Xunit;

// The engine stand-in keeps its world in statics: tests run one at a time.
[ assembly: CollectionBehavior( DisableTestParallelization = true ) ]

namespace Tests
{
	/// <summary>
	/// Base of the tests: a clean engine world and a fresh data folder for each test.
	/// </summary>
	public abstract class EngineTest : IDisposable
	{
		protected readonly string m_DataPath;

		/// <summary>The settings' fastest animations, from the main menu and back (the commands of a hand).</summary>
		protected static readonly string[] FastAnimations = { "press MainMenuScreen.OnOptionButtonTrigger", "press OptionScreen.OnSettingButtonTriggered",
			"press AnimationSpeed.OnAnimationSpeedNextClick", "press AnimationSpeed.OnAnimationSpeedNextClick", "key Escape", "key Escape" };

		/// <summary>A text of the generic popup shown (its Title or Message).</summary>
		protected static string PopupText( string aField ) => ( (TMPro.TMP_Text)GameTypes.GetValue( Frontend.ShownScreens().OfType< LorvaTor.ScreenModule.GenericPopup >().Single(), aField ) ).text;

		protected EngineTest()
		{
			m_DataPath = Path.Combine( Path.GetTempPath(), "lorvator-tests-" + Guid.NewGuid().ToString( "N" ) );
			Directory.CreateDirectory( m_DataPath );
			Environment.SetEnvironmentVariable( "LORVATOR_DATA_PATH", m_DataPath );
			EngineLoop.Reset();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
			try { Directory.Delete( m_DataPath, true ); } catch ( IOException ) { }
		}
	}
}
