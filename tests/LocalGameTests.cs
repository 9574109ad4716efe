using System.IO;
using System.Linq;

using Host;
using LorvaTor;
using LorvaTor.EltaVio;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The local game's jobs, each from the start as the host boots the game.
	/// </summary>
	public class LocalGameTests : EngineTest
	{
		private readonly StringWriter m_Out = new StringWriter();

		private static TM_GameInfo GameInfo => TM_NordadexManager.Instance.ServerConnection.GameInfo;

		/// <summary>Boots, declines the tutorial and opens the local game's creation screen.</summary>
		private Frontend LaunchToCreation()
		{
			Boot.Relaunch();
			Frontend frontend = new Frontend( m_Out );
			frontend.RunBoot();
			frontend.Execute( "press GenericPopup.DefaultNoButton" );
			frontend.Execute( "press MainMenuScreen.OnLocalButtonTrigger" );
			return frontend;
		}

		[ Fact ]
		public void LocalGame_IsMadeWithTheChosenOpponentsAndSettings_AndRefusesTooFewOrTooManyPlayers()
		{
			Frontend frontend = LaunchToCreation();
			var button = (UnityEngine.UI.Button)GameTypes.GetValue( Frontend.ShownScreens().First( s => s is GameCreationScreen ), "CreateButton" );
			Assert.False( button.interactable );

			frontend.Execute( "press GameSettingsPanel.OnNextRules" );
			frontend.Execute( "press GameSettingsPanel.OnToggleDraft" );
			for ( int level = 0; level < 5; level++ )
			{
				frontend.Execute( "press GameCreationScreen.AddPlayerClick" );
				frontend.Execute( "press GameCreationScreen.AddAIClick " + level % 3 );
			}
			// One seat more than the game takes is not added.
			Assert.Equal( GameInfo.GetMaxPlayer(), GameInfo.GetPlayerCount() );
			Assert.True( button.interactable );

			frontend.Execute( "press GameCreationScreen.CreateGame" );
			EngineLoop.RunUntil( () => GameManager.Instance.Game != null, 30f );

			TM_Game game = GameManager.Instance.Game;
			Assert.NotNull( game );
			Assert.Equal( EGameVariant.BaseGame, game.GameInfo.GameVariantInfo.VariantType );
			Assert.Equal( EStateMachine.OfflineStandard, game.GameInfo.CurrentStateMachineID );
			var levels = game.GameInfo.GetPlayersLocalIDs().Select( id => game.GameInfo.GetPlayerWithLocalId( id ).Agent ).OfType< TM_AIAgent >().Select( a => a.AILevel );
			Assert.Equal( "Easy Easy Medium Hard", string.Join( " ", levels.OrderBy( l => l ) ) );
		}
	}
}
