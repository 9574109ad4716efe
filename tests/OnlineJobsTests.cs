using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Host;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The online jobs: this client (alice) in the test, a second one (bob) in a host process of
	/// its own, both on the servers' stand-in.
	/// </summary>
	public partial class MenuJobsTests
	{
		private static ServerConnectionHandler Connection => TM_NordadexManager.Instance.ServerConnection;

		private static Servers.Accounts AliceAndBob()
		{
			return new Servers.Accounts( new List< Servers.Account > { Alice().ById( 7 ), new Servers.Account { UserId = 8, LoginName = "bob", Password = "bob-pass", Email = "bob@example.org" } } );
		}

		[ Fact ]
		public void Friend_IsAddedFromTheLobbyChat_ItsPresenceFollowed_ThenIgnored()
		{
			InLobbyChatWithBob( ( frontend, accounts, bob ) =>
			{
				OpenBobsProfile( frontend );
				frontend.Execute( "press PlayerProfileComponent.AddFriend" );
				WaitFor( frontend, () => Connection.IsFriend( 8 ) );
				Assert.Equal( EPlayerPresence.Present, Connection.FriendList.Single().Presence );
				Assert.Contains( 8, accounts.ById( 7 ).Buddies );

				bob.Dispose();
				WaitFor( frontend, () => Connection.FriendList.Single().Presence == EPlayerPresence.Absent );
				Assert.Equal( EPlayerPresence.Absent, Connection.FriendList.Single().Presence );

				// Ignoring a friend ends the friendship first.
				frontend.Execute( "press PlayerProfileComponent.Ignore" );
				WaitFor( frontend, () => Connection.IgnoreList.Any() );
				Assert.Empty( Connection.FriendList );
				Assert.Equal( new[] { 8 }, accounts.ById( 7 ).Ignored );
			} );
		}

		[ Fact ]
		public void LobbyChat_ReachesTheOtherPlayer_KeepsItsHistory_AndHidesAnIgnoredPlayer()
		{
			InLobbyChatWithBob( ( frontend, accounts, bob ) =>
			{
				frontend.Execute( "type ChatController(Clone).MessageInputField hello bob" );
				frontend.Execute( "press ChatController(Clone).OnSendMessageButtonTriggered" );
				Assert.True( bob.Until( "hello bob" ) );
				bob.Do( "type ChatController(Clone).MessageInputField hi alice" );
				bob.Do( "press ChatController(Clone).OnSendMessageButtonTriggered" );
				WaitFor( frontend, () => ChatLines( true ).Contains( "bob: hi alice" ) );
				Assert.Equal( new[] { "alice: hello bob", "bob: hi alice" }, ChatLines( true ) );

				OpenBobsProfile( frontend );
				frontend.Execute( "press PlayerProfileComponent.Ignore" );
				WaitFor( frontend, () => Connection.IgnoreList.Any() );
				frontend.Execute( "press ChatScreen.ClosePlayerProfile" );
				bob.Do( "type ChatController(Clone).MessageInputField still there?" );
				bob.Do( "press ChatController(Clone).OnSendMessageButtonTriggered" );
				Assert.True( bob.Until( "still there?" ) );
				WaitFor( frontend, () => ChatLines( false ).Contains( "bob: still there?" ) );
				Assert.Equal( new[] { "alice: hello bob", "bob: hi alice", "bob: still there?" }, ChatLines( false ) );
				Assert.DoesNotContain( "bob: still there?", ChatLines( true ) );

				// The chat opened again shows the lobby's history, the ignored player's lines hidden.
				frontend.Execute( "key Escape" );
				frontend.Execute( "press OnlineGameScreen.OnChatClick" );
				WaitFor( frontend, () => ChatLines( false ).Count == 3 );
				Assert.Equal( 3, ChatLines( false ).Count );
				Assert.Equal( new[] { "alice: hello bob" }, ChatLines( true ) );
			} );
		}

		/// <summary>The lines of the lobby chat ("name: text"), those shown or all of them.</summary>
		private static List< string > ChatLines( bool aShownOnly )
		{
			var nodes = (List< ChatNode >)GameTypes.GetValue( UnityEngine.Object.FindObjectsOfType< ChatController >().Last(), "m_ChatMessages" );
			return nodes.Where( n => n != null && ( !aShownOnly || n.gameObject.activeSelf ) ).Select( n => n.ChatEntry.from + ": " + n.ChatEntry.text ).ToList();
		}

		[ Fact ]
		public void ServerBrowser_FiltersTheListedGames_AndJoinsOne_WhichStartsWhenFull_WithItsChat()
		{
			WithServices( AliceAndBob(), ( frontend, accounts ) =>
			{
				using var bob = new SecondClient( "bob", "bob-pass" );
				SignIn( frontend );
				frontend.Execute( "press MainMenuScreen.OnOnlineButtonTriggerWhenLoggedIn" );
				frontend.Execute( "press OnlineGameScreen.OnJoinGameClick" );
				Filter( frontend, "OnDraftVariantYes" );
				CreatePublicGame( bob );
				WaitFor( frontend, () => Connection.GameList.Count == 1 );
				Assert.Equal( "bob's game", Connection.GameList.Single().configuration.name );
				Assert.Empty( UnityEngine.Object.FindObjectsOfType< GameInfoUI >() );

				Filter( frontend, "OnDraftVariantAny" );
				frontend.Execute( "key Escape" );
				frontend.Execute( "press OnlineGameScreen.OnJoinGameClick" );
				frontend.Execute( "press GameInfoUI.OnJoin" );
				WaitFor( frontend, () => Connection.IsInGameStarted );
				Assert.Equal( new[] { "bob", "alice" }, Connection.Persistence.CurrentGameDetails.players.Select( p => p.name ) );
				Assert.Equal( 2, Connection.MyLocalId );
				Assert.True( bob.Until( "HUDScreen" ) );

				// The game's chat reaches the other seat.
				WaitFor( frontend, () => UnityEngine.Object.FindObjectOfType< InGameChatScreen >() != null );
				frontend.Execute( "type m_ChatController(Clone).MessageInputField good luck" );
				frontend.Execute( "press m_ChatController(Clone).OnSendMessageButtonTriggered" );
				Assert.True( bob.Until( "good luck" ) );
			} );
		}

		[ Fact ]
		public void QuickPlay_JoinsAListedGame()
		{
			WithServices( AliceAndBob(), ( frontend, accounts ) =>
			{
				using var bob = new SecondClient( "bob", "bob-pass" );
				JoinBobsGame( frontend, bob );
				Assert.Equal( new[] { "bob", "alice" }, Connection.Persistence.CurrentGameDetails.players.Select( p => p.name ) );
			} );
		}

		[ Fact ]
		public void GameCreation_OfAnOnlineGame_GoesBackToTheMainMenu_WhenTheConnectionIsLost()
		{
			WithServices( Alice(), ( frontend, accounts ) =>
			{
				SignIn( frontend );
				frontend.Execute( "press MainMenuScreen.OnOnlineButtonTriggerWhenLoggedIn" );
				frontend.Execute( "press OnlineGameScreen.OnCreatePublicGameClick" );
				Assert.Equal( "GameCreationScreen", TopScreen );
				m_StopServices();
				Func< string[] > shown = () => Frontend.ShownScreens().Select( s => s.GetType().Name ).ToArray();
				WaitFor( frontend, () => shown().Contains( "MainMenuScreen" ) );
				Assert.Contains( "MainMenuScreen", shown() );
				Assert.DoesNotContain( "GameCreationScreen", shown() );
			} );
		}

		[ Fact ]
		public void Invitation_ToAFriend_IsDeclined_ThenAccepted_AndTheGameStartsForBoth()
		{
			Servers.Accounts friends = AliceAndBob();
			friends.ById( 7 ).Buddies.Add( 8 );
			WithServices( friends, ( frontend, accounts ) =>
			{
				using var bob = new SecondClient( "bob", "bob-pass" );
				SignIn( frontend );
				frontend.Execute( "press MainMenuScreen.OnOnlineButtonTriggerWhenLoggedIn" );
				Action invite = () =>
				{
					frontend.Execute( "press OnlineGameScreen.OnCreatePrivateGameClick" );
					frontend.Execute( "press GameSettingsPanel.OnToggleDraft" );
					frontend.Execute( "press GameCreationScreen.AddPlayerClick" );
					WaitFor( frontend, () => UnityEngine.Object.FindObjectOfType< AddFriendItem >() != null );
					frontend.Execute( "press AddFriendItem.OnAddFriendClick" );
					frontend.Execute( "press GameCreationScreen.CreateGame" );
					Assert.True( bob.Until( "InvitePopupScreen" ) );
				};
				invite();
				bob.Do( "press InvitePopupScreen.OnDeclineInvitation" );
				WaitFor( frontend, () => TopScreen == "GenericPopup" );
				Assert.Equal( LocalizationInterface.GetLocalizedText( "Menu/Invitation_GameCancelled" ), PopupText( "Message" ) );
				frontend.Execute( "press GenericPopup.DefaultOkButton" );
				WaitFor( frontend, () => TopScreen == "OnlineGameScreen" );

				invite();
				bob.Do( "press InvitePopupScreen.OnAcceptInvitation" );
				WaitFor( frontend, () => Connection.IsInGameStarted );
				Assert.Equal( new[] { "alice", "bob" }, Connection.Persistence.CurrentGameDetails.players.Select( p => p.name ) );
				Assert.True( bob.Until( "HUDScreen" ) );
			} );
		}

		[ Fact ]
		public void Invitation_ToTwoFriends_BringsEachOneWhoAccepts_IntoTheGameOfThree()
		{
			var friends = new Servers.Accounts( new List< Servers.Account > { Alice().ById( 7 ), AliceAndBob().ById( 8 ),
				new Servers.Account { UserId = 9, LoginName = "carol", Password = "carol-pass", Email = "carol@example.org" } } );
			friends.ById( 7 ).Buddies.AddRange( new[] { 8, 9 } );
			WithServices( friends, ( frontend, accounts ) =>
			{
				using var bob = new SecondClient( "bob", "bob-pass" );
				using var carol = new SecondClient( "carol", "carol-pass" );
				SignIn( frontend );
				frontend.Execute( "press MainMenuScreen.OnOnlineButtonTriggerWhenLoggedIn" );
				frontend.Execute( "press OnlineGameScreen.OnCreatePrivateGameClick" );
				foreach ( string friend in new[] { "bob", "carol" } )
				{
					frontend.Execute( "press GameCreationScreen.AddPlayerClick" );
					WaitFor( frontend, () => UnityEngine.Object.FindObjectOfType< AddFriendItem >() != null );
					frontend.Execute( "press AddFriendItem[m_NameText=" + friend + "].OnAddFriendClick" );
				}
				frontend.Execute( "press GameCreationScreen.CreateGame" );
				Assert.True( bob.Until( "InvitePopupScreen" ) );
				bob.Do( "press InvitePopupScreen.OnAcceptInvitation" );
				Assert.True( carol.Until( "InvitePopupScreen" ) );
				carol.Do( "press InvitePopupScreen.OnAcceptInvitation" );
				WaitFor( frontend, () => Connection.IsInGameStarted );
				Assert.Equal( new[] { "alice", "bob", "carol" }, Connection.Persistence.CurrentGameDetails.players.Select( p => p.name ) );
				Assert.True( carol.Until( "HUDScreen" ) );
				Assert.True( bob.Until( "HUDScreen" ) );
			} );
		}

		[ Theory ]
		[ InlineData( false ) ]
		[ InlineData( true ) ]
		public void OnlineGame_BothActAndProduceGenerationAfterGeneration_ToItsEnd_WithClocksAndReadyMessages_ItsResultCounted( bool aDraft )
		{
			Boot.DebugBuild = true;
			try
			{
				WithServices( AliceAndBob(), ( frontend, accounts ) =>
				{
					using var bob = new SecondClient( "bob", "bob-pass", "--debug" );
					JoinBobsGame( frontend, bob, aDraft );
					// Bob: his set-up, a power plant and the end of his turn, a pass, his draft's picks, his research, the
					// cheat that ends the game, a pass, his final conversion.
					IEnumerable< string > act = new[] { "until Action 1/2" }.Concat( PowerPlant ).Concat( new[] { "until Action 2/2", "press HUD_EndTurnPanel.OnEndTurnSelected", "press GenericPopup.DefaultYesButton" } );
					string[] pass = { "until Action 1/2", "press HUD_EndTurnPanel.OnEndTurnSelected", "press GenericPopup.DefaultYesButton" };
					string[] pick = { "until CardSelectionScreen", "press CardPreview[m_TxtBtnSelect=Select].OnSelectCard", "press CardSelectionScreen.OnConfirmSelected" };
					string[] research = { "until CardSelectionScreen", "press CardSelectionScreen.OnConfirmSelected", "press GenericPopup.DefaultYesButton" };
					string[] conversion = { "until greenery", "press HUD_EndTurnPanel.OnEndTurnSelected", "press GenericPopup.DefaultYesButton" };
					IEnumerable< string > draft = aDraft ? pick.Concat( pick ).Concat( pick ) : new string[ 0 ];
					foreach ( string command in SetUp.Concat( act ).Concat( pass ).Concat( draft ).Concat( research ) )
					{
						bob.Do( command );
					}
					bool bobReady = false, bobGoesOn = false;
					PlayOnlineUntil( frontend, () =>
					{
						// Bob's hand waits after his research, no command given: his client goes on meanwhile, to his turn.
						if ( !bobGoesOn && GameManager.Instance.Game?.GameData.GenerationLevel == 2 && GameManager.Instance.Game.GameFlow.CurrentPhase == EStateMachine.Action
							&& GameManager.Instance.Game.GameInfo.CurrentPlayerLocalId == 1 )
						{
							bobGoesOn = true;
							WaitFor( frontend, () => bob.Shows( "Action 1/2" ) );
							Assert.True( bob.Shows( "Action 1/2" ) );
							InstantWin.Concat( pass ).Concat( conversion ).ToList().ForEach( bob.Do );
						}
						bobReady |= UnityEngine.Object.FindObjectsOfType< HUD_PlayerTab >().Any( t => ( (TM_Player)GameTypes.GetValue( t, "m_Player" ) )?.LocalID == 1 && t.GetStatus() == HUD_PlayerTab.EPlayerTabStatus.Ready );
						return Frontend.ShownScreens().Any( s => s is ResultScreen );
					} );
					Assert.True( bob.Until( "ResultScreen" ) );
					// Both power plants are in alice's game, which produced for two generations.
					Assert.Equal( new[] { 1, 2 }, Connection.GameInfo.GameState.Base.Events.OfType< RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent >()
						.Where( e => e.StandardProjectType == (int)EStandardProject.PowerPlant ).Select( e => e.PlayerLocalID ).OrderBy( id => id ) );
					Assert.Equal( 2, GameManager.Instance.Game.GameData.GenerationLevel );
					// Bob's research reached alice as a ready message; his clock ran during his turns.
					Assert.True( bobReady );
					Assert.InRange( Connection.GameInfo.GetPlayerWithLocalId( 1 ).Clock.remaining, 1, Connection.Persistence.CurrentGameDetails.configuration.timeout * 1000L - 1 );
					// The result reached the server, counted once for each player.
					WaitFor( frontend, () => accounts.ById( 8 ).NbGames == 1 );
					Assert.Equal( new[] { 1, 1 }, new[] { accounts.ById( 7 ).NbGames, accounts.ById( 8 ).NbGames } );
				} );
			}
			finally
			{
				Boot.DebugBuild = false;
			}
		}

		[ Fact ]
		public void OnlineGame_LeftIsResumedFromTheServersState_ThenForfeited_WhichTheOtherSeatIsTold()
		{
			WithServices( AliceAndBob(), ( frontend, accounts ) =>
			{
				using var bob = new SecondClient( "bob", "bob-pass" );
				JoinBobsGame( frontend, bob );
				foreach ( string command in SetUp )
				{
					bob.Do( command );
				}
				PlayOnlineUntil( frontend, () => GameManager.Instance.Game?.GameFlow.CurrentPhase == EStateMachine.Action );
				int events = GameManager.Instance.Game.GameInfo.GameState.Base.Events.Count;
				int corporation = (int)GameManager.Instance.Game.GameData.GetPlayerBoardData( 2 ).Corporation;

				// Alice leaves for the main menu, then resumes the game from the list of her games.
				frontend.Execute( "press HUD_HamburgerButton.OnMainMenu" );
				frontend.Execute( "press GenericPopup.DefaultYesButton" );
				WaitFor( frontend, () => GameManager.Instance.Game == null && Connection.GetStartedGamesCount() == 1 );
				frontend.Execute( "press MainMenuScreen.OnResumeButtonTrigger" );
				frontend.Execute( "press ResumeGamesScreen.ShowOnlineGame" );
				frontend.Execute( "press ResumeGameScreenGameInfo.OnPlayGameTriggered" );
				WaitFor( frontend, () => GameManager.Instance.Game?.GameFlow.CurrentPhase == EStateMachine.Action );
				Assert.Equal( events, GameManager.Instance.Game.GameInfo.GameState.Base.Events.Count );
				Assert.Equal( corporation, (int)GameManager.Instance.Game.GameData.GetPlayerBoardData( 2 ).Corporation );

				// Her forfeit: bob is told.
				frontend.Execute( "press HUD_HamburgerButton.OnForfeit" );
				frontend.Execute( "press GenericPopup.DefaultYesButton" );
				Assert.True( bob.Until( "forfeited the game" ) );
			} );
		}

		[ Fact ]
		public void OnlineGame_WhoseServersAreLost_QuitsToTheMenu_WithTheNotice()
		{
			WithServices( AliceAndBob(), ( frontend, accounts ) =>
			{
				using var bob = new SecondClient( "bob", "bob-pass" );
				JoinBobsGame( frontend, bob );
				frontend.Execute( "until HUDScreen" );
				m_StopServices();
				string notice = LocalizationInterface.GetLocalizedText( "ErrorMsg/loginOut_Menu" );
				frontend.Execute( "until " + notice );
				Assert.Null( GameManager.Instance.Game );
				Assert.Equal( notice, PopupText( "Message" ) );
				frontend.Execute( "press GenericPopup.DefaultOkButton" );
				Assert.Equal( "MainMenuScreen", TopScreen );
			} );
		}

		/// <summary>A player's set-up: the first corporation offered, the cards as offered.</summary>
		private static readonly string[] SetUp = { "until CorporationSelectionPopup", "press CorporationCard.SelectCorporation", "until CardSelectionScreen", "press CardSelectionScreen.OnConfirmSelected" };

		/// <summary>The debug menu's instant win (every global parameter to its end), the menu closed again.</summary>
		private static readonly string[] InstantWin = { "press DebugScreen.OnDebugButtonTriggered", "press DebugScreen.OnRightCategoryButtonTriggered",
			"press DebugTriggerElement[TitleText=Instant Win].OnDebugElementTrigger", "press DebugScreen.OnDebugButtonTriggered" };

		/// <summary>A power plant bought from the standard projects.</summary>
		private static readonly string[] PowerPlant = { "press StandardProject.OnClick", "press PowerPlant.OnUseButtonPressed", "press GenericPopup.DefaultYesButton" };

		/// <summary>Bob creates a public game of two, and alice (this client, signed in) joins it by quick play: it starts on both.</summary>
		private static void JoinBobsGame( Frontend aFrontend, SecondClient aBob, bool aDraft = false )
		{
			CreatePublicGame( aBob, aDraft );
			SignIn( aFrontend );
			foreach ( string command in FastAnimations )
			{
				aFrontend.Execute( command );
			}
			aFrontend.Execute( "press MainMenuScreen.OnOnlineButtonTriggerWhenLoggedIn" );
			WaitFor( aFrontend, () => Connection.GameList.Count == 1 );
			aFrontend.Execute( "press OnlineGameScreen.OnQuickPlayClick English" );
			WaitFor( aFrontend, () => Connection.IsInGameStarted );
		}

		/// <summary>
		/// Plays alice's side of an online game as a hand would until the condition holds: the first
		/// corporation, the cards as offered (the first one offered at each pick of a draft), yes to
		/// each question, a power plant at her first turn and a pass at each other turn, the debug
		/// menu's instant win first at her turn of the second generation (five minutes at most: the
		/// other client's turns take what they take).
		/// </summary>
		private static void PlayOnlineUntil( Frontend aFrontend, Func< bool > aDone )
		{
			bool acted = false, cheated = false;
			for ( int i = 0; i < 1500 && !aDone(); i++ )
			{
				aFrontend.Execute( "wait 0.2" );
				TM_Game game = GameManager.Instance.Game;
				if ( game == null || aDone() )
				{
					continue;
				}
				if ( Frontend.ShownScreens().Any( s => s is LorvaTor.ScreenModule.GenericPopup ) )
				{
					aFrontend.Execute( "press GenericPopup.DefaultYesButton" );
				}
				else if ( Frontend.ShownScreens().Any( s => s is CorporationSelectionPopup ) )
				{
					aFrontend.Execute( "press CorporationCard.SelectCorporation" );
				}
				else if ( Frontend.ShownScreens().Any( s => s is CardSelectionScreen ) )
				{
					if ( game.GameFlow.CurrentPhase == EStateMachine.DraftResearch )
					{
						aFrontend.Execute( "press CardPreview[m_TxtBtnSelect=Select].OnSelectCard" );
					}
					aFrontend.Execute( "press CardSelectionScreen.OnConfirmSelected" );
				}
				else if ( game.GameInfo.AmIAllowedToPlay() && UnityEngine.Object.FindObjectOfType< HUD_EndTurnPanel >() != null
					&& ( game.GameFlow.CurrentPhase == EStateMachine.Action || game.GameFlow.CurrentPhase == EStateMachine.FinalPlantConversion ) )
				{
					if ( !acted )
					{
						acted = true;
						foreach ( string command in PowerPlant )
						{
							aFrontend.Execute( command );
						}
						continue;
					}
					if ( !cheated && game.GameData.GenerationLevel > 1 )
					{
						cheated = true;
						foreach ( string command in InstantWin )
						{
							aFrontend.Execute( command );
						}
					}
					aFrontend.Execute( "press HUD_EndTurnPanel.OnEndTurnSelected" );
				}
			}
			Assert.True( aDone(), "the online game did not get there: " + GameManager.Instance.Game?.GameFlow.CurrentPhase + ", shown " + string.Join( ",", Frontend.ShownScreens().Select( x => x.GetType().Name ) ) );
		}

		[ Fact ]
		public void NetworkCheat_OfADebugBuild_DropsTheGameServerConnection_WhichComesBackSignedIn()
		{
			Boot.DebugBuild = true;
			try
			{
				SignedIn( frontend =>
				{
					frontend.Execute( "press DebugScreen.OnDebugButtonTriggered" );
					// The network page, the last one.
					frontend.Execute( "press DebugScreen.OnLeftCategoryButtonTriggered" );
					frontend.Execute( "type DebugAutoInputField[m_Text=timeBetweenDisconnectAndReconnect].m_InputField 0.2" );
					frontend.Execute( "type DebugAutoInputField[m_Text=numberOfExecutions].m_InputField 2" );
					frontend.Execute( "press DebugAutoElement[TitleText=Simulate Rapid Disconnection and Reconnection].OnDebugElementTrigger" );
					Assert.Equal( LocalizationInterface.GetLocalizedText( "ErrorMsg/loginOut" ), PopupText( "Message" ) );
					WaitFor( frontend, () => Connection.IsLoggedIn );
					Assert.True( Connection.IsLoggedIn );
				} );
			}
			finally
			{
				Boot.DebugBuild = false;
			}
		}

		/// <summary>The second client creates a public game of two, without the draft unless asked, from its online screen.</summary>
		private static void CreatePublicGame( SecondClient aClient, bool aDraft = false )
		{
			aClient.Do( "press OnlineGameScreen.OnCreatePublicGameClick" );
			Assert.True( aClient.Until( "GameCreationScreen" ) );
			if ( !aDraft )
			{
				aClient.Do( "press GameSettingsPanel.OnToggleDraft" );
			}
			aClient.Do( "press GameCreationScreen.AddPlayerClick" );
			aClient.Do( "press GameCreationScreen.CreateGame" );
		}

		/// <summary>Sets the server browser's draft filter (a filter screen method) and comes back to the browser.</summary>
		private static void Filter( Frontend aFrontend, string aDraftChoice )
		{
			aFrontend.Execute( "press ServerBrowserScreen.OnFilterClick" );
			aFrontend.Execute( "press ServerBrowserFilterScreen." + aDraftChoice );
			aFrontend.Execute( "press ServerBrowserFilterScreen.OnDoneButtonClick" );
		}

		/// <summary>Runs the job with bob (a second client) and alice (this one, signed in) in the main lobby's chat.</summary>
		private void InLobbyChatWithBob( Action< Frontend, Servers.Accounts, SecondClient > aJob )
		{
			WithServices( AliceAndBob(), ( frontend, accounts ) =>
			{
				using var bob = new SecondClient( "bob", "bob-pass" );
				bob.Do( "press OnlineGameScreen.OnChatClick" );
				Assert.True( bob.Until( "ChatScreen" ) );
				SignIn( frontend );
				frontend.Execute( "press MainMenuScreen.OnOnlineButtonTriggerWhenLoggedIn" );
				frontend.Execute( "press OnlineGameScreen.OnChatClick" );
				aJob( frontend, accounts, bob );
			} );
		}

		/// <summary>Opens the profile of the lobby chat's only other player (bob), as his row's icon does.</summary>
		private static void OpenBobsProfile( Frontend aFrontend )
		{
			WaitFor( aFrontend, () => UnityEngine.Object.FindObjectsOfType< ChatUser >().Any( u => u.Player.Name == "bob" ) );
			aFrontend.Execute( "press ChatUser.OnPlayerIconButtonTriggered" );
			WaitFor( aFrontend, () => UnityEngine.Object.FindObjectOfType< PlayerProfileComponent >() != null );
		}

		/// <summary>
		/// A second game client: the host's start in a process of its own with its own data folder,
		/// on the same services (the ports are in the environment it inherits), signed in from the
		/// main menu and in the online screen. The test writes its commands and reads what it prints.
		/// </summary>
		private sealed class SecondClient : IDisposable
		{
			private readonly Process m_Process;
			private readonly BlockingCollection< string > m_Lines = new BlockingCollection< string >();
			private readonly string m_DataPath = Path.Combine( Path.GetTempPath(), "lorvator-second-" + Guid.NewGuid().ToString( "N" ) );

			public SecondClient( string aName, string aPassword, string aArguments = "" )
			{
				var start = new ProcessStartInfo( "mono", "\"" + Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Host.exe" ) + "\" " + aArguments )
				{
					UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
				};
				start.EnvironmentVariables[ "LORVATOR_DATA_PATH" ] = m_DataPath;
				m_Process = Process.Start( start );
				m_Process.OutputDataReceived += ( sender, line ) => { if ( line.Data != null ) m_Lines.Add( line.Data ); };
				m_Process.BeginOutputReadLine();
				// Its log (standard error) is dropped.
				m_Process.ErrorDataReceived += ( sender, line ) => { };
				m_Process.BeginErrorReadLine();
				Do( "press GenericPopup.DefaultNoButton" );
				Do( "press MainMenuScreen.OnProfileButtonTriggerWhenLoggedOut" );
				Assert.True( Until( "LoginScreen" ) );
				// A login pressed while the saved login's attempt is in flight is ignored: pressed again.
				bool signedIn = false;
				for ( int i = 0; i < 2 && !signedIn; i++ )
				{
					Do( "type LoginScreen.UsernameInputField " + aName );
					Do( "type LoginScreen.PasswordInputField " + aPassword );
					Do( "press LoginScreen.OnLoginButtonTriggered" );
					signedIn = Until( "MainMenuScreen" );
				}
				Assert.True( signedIn );
				foreach ( string command in FastAnimations )
				{
					Do( command );
				}
				Do( "press MainMenuScreen.OnOnlineButtonTriggerWhenLoggedIn" );
				Assert.True( Until( "OnlineGameScreen" ) );
			}

			public void Do( string aCommand )
			{
				m_Process.StandardInput.WriteLine( aCommand );
			}

			/// <summary>The host's until: true once that screen or text shows.</summary>
			public bool Until( string aText )
			{
				Do( "until " + aText );
				while ( m_Lines.TryTake( out string line, TimeSpan.FromMinutes( 2 ) ) )
				{
					if ( line == "shown: " + aText || line == "not shown: " + aText )
					{
						return line.StartsWith( "shown" );
					}
				}
				return false;
			}

			/// <summary>Whether its screens show that text now (the host's screens, which runs no frame).</summary>
			public bool Shows( string aText )
			{
				Do( "screens" );
				Do( "wait 0" );
				string line = null;
				while ( m_Lines.TryTake( out line, TimeSpan.FromMinutes( 2 ) ) && line != "> screens" )
				{
				}
				bool shown = false;
				while ( m_Lines.TryTake( out line, TimeSpan.FromMinutes( 2 ) ) && line != "> wait 0" )
				{
					shown |= line.Contains( aText );
				}
				return shown;
			}

			/// <summary>The client goes away (its connection closes).</summary>
			public void Dispose()
			{
				if ( !m_Process.HasExited )
				{
					m_Process.Kill();
					m_Process.WaitForExit();
				}
				try { Directory.Delete( m_DataPath, true ); } catch ( IOException ) { }
			}
		}
	}
}
