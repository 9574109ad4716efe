/*
 * Drives the game's front end through its menus, settings, sign-in, profile and leaderboard
 * screens by sending text commands to a Frontend, then checks what the engine shows, what it saves
 * and what the local account and game servers record. Launch reboots the host before each job and
 * can dismiss the first-run popup, and LaunchToSettings, OpenLogin and SignIn build on it to reach
 * a starting screen. Jobs that need the network run inside WithServices, which starts both servers
 * on free loopback ports, points the game at them through environment variables, and always clears
 * those variables and stops the servers afterwards. WaitFor polls a condition between short waits
 * so that asynchronous network answers land before assertions run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

using Host;
using LorvaTor;
using LorvaTor.AchievementModule;
using LorvaTor.Localization;
using LorvaTor.SaveModule;
using RentaBex.Common.Plugin.Domain.Data;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The menu and settings jobs, each from the start as the host boots the game.
	/// </summary>
	public partial class MenuJobsTests : EngineTest
	{
		/// <summary>
		/// Collects everything every Frontend of one test writes, across relaunches, so a Contains
		/// check on its text also sees output from earlier launches in the same test.
		/// </summary>
		private readonly StringWriter m_Out = new StringWriter();

		private Frontend Launch( bool aDeclineTutorial = true )
		{
			// The host is reset before a new Frontend is built, so every call boots the game from
			// the start, even in the middle of a test.
			Boot.Relaunch();
			Frontend frontend = new Frontend( m_Out );
			frontend.RunBoot();
			if ( aDeclineTutorial )
			{
				// At boot a generic popup offering the tutorial sits on top of the main menu, as
				// the first-run test shows; answering no leaves the main menu on top.
				frontend.Execute( "press GenericPopup.DefaultNoButton" );
			}
			return frontend;
		}

		private Frontend LaunchToSettings()
		{
			Frontend frontend = Launch();
			// The path is main menu, then options, then settings; the Escape test shows the
			// history unwinding in the reverse order.
			frontend.Execute( "press MainMenuScreen.OnOptionButtonTrigger" );
			frontend.Execute( "press OptionScreen.OnSettingButtonTriggered" );
			return frontend;
		}

		/// <summary>
		/// The settings held in memory by the application manager; Saved, below, reloads them from
		/// storage, so a test can tell a change that was applied from one that was written.
		/// </summary>
		private static ApplicationSettings Settings => MonoSingleton< ApplicationManager >.Instance.Configuration.Settings;

		/// <summary>
		/// Each read loads the "Configuration" save again, so it reflects the last write, not the
		/// in-memory copy.
		/// </summary>
		private static ApplicationSettings Saved => MonoSingleton< SaveManager >.Instance.Load< BaseConfiguration >( "Configuration" ).Settings;

		/// <summary>
		/// Tests overwrite this file to corrupt or replace the saved configuration before the next
		/// Launch.
		/// </summary>
		private string ConfigurationFile => Path.Combine( m_DataPath, "BaseConfiguration", "Configuration.json" );

		/// <summary>
		/// Takes the first name in the order ShownScreens gives, skipping the transition and debug
		/// overlays; First throws if nothing else is shown.
		/// </summary>
		private static string TopScreen => Frontend.ShownScreens().Select( s => s.GetType().Name ).First( n => n != "TransitionScreen" && n != "DebugScreen" );

		[ Fact ]
		public void Start_ReachesTheMainMenu_AndCreatesTheConfiguration()
		{
			// False keeps the tutorial popup up; the main menu still counts as shown beneath it.
			Launch( false );

			string[] shown = Frontend.ShownScreens().Select( s => s.GetType().Name ).ToArray();
			Assert.Contains( "MainMenuScreen", shown );
			Assert.Contains( "TransitionScreen", shown );
			Assert.Contains( "BackgroundScreen", shown );
			// Booting alone writes the configuration file, even though no setting has changed.
			Assert.True( File.Exists( ConfigurationFile ) );
			// A release build: no debug screen, no log viewer.
			Assert.DoesNotContain( "DebugScreen", shown );
			Assert.Null( UnityEngine.Object.FindObjectOfType< Reporter >() );
		}

		[ Fact ]
		public void Settings_AreKeptBetweenLaunches_AndACorruptFileIsReset()
		{
			// One press flips DoDisableConfirmDialogs; the relaunch then reads it back from the
			// file.
			LaunchToSettings().Execute( "press DisableConfirm.OnToggleChanged" );

			Launch( false );
			Assert.True( Settings.DoDisableConfirmDialogs );

			// After unreadable JSON the boot must still reach the main menu and fall back to
			// defaults, where the flag is false.
			File.WriteAllText( ConfigurationFile, "{ corrupt" );
			Launch( false );
			Assert.Contains( "MainMenuScreen", Frontend.ShownScreens().Select( s => s.GetType().Name ) );
			Assert.False( Settings.DoDisableConfirmDialogs );
		}

		[ Fact ]
		public void Volume_IsLiveWhileDragging_AndSavedOnRelease()
		{
			Frontend frontend = LaunchToSettings();

			// Typing into the slider changes the SFX volume at once, while the saved percentage
			// stays at 1 until the pointer is released; the 3 is the decimal precision of the
			// float comparison.
			frontend.Execute( "type SoundVolume.m_Slider 0.3" );
			Assert.Equal( 0.3f, LorvaTor.Audio.AudioInterface.GetCategoryVolume( "SFX" ), 3 );
			Assert.Equal( 1f, Saved.SoundVolumePercentage );

			frontend.Execute( "press SoundVolume.OnPointerUp" );
			Assert.Equal( 0.3f, Saved.SoundVolumePercentage, 3 );
		}

		[ Fact ]
		public void Toggles_AreSaved()
		{
			Frontend frontend = LaunchToSettings();

			// Each press flips a toggle from its default: automatic end turn goes from false to
			// true and planet shift from true to false, and both are saved with no further step.
			frontend.Execute( "press AutomaticallyEndTurn.OnToggleChanged" );
			frontend.Execute( "press EnablePlanetShift.OnToggleChanged" );

			Assert.True( Saved.DoAutomaticallyEndTurn );
			Assert.False( Saved.DoEnablePlanetShift );
		}

		[ Fact ]
		public void AnimationSpeed_StepsThroughTheList_AndScalesDurations()
		{
			Frontend frontend = LaunchToSettings();

			// Next moves Normal to Fast. Under Fast, 2 seconds scale to 1; back under Normal, 2
			// stay 2, so Normal leaves a duration as it is and Fast halves it.
			frontend.Execute( "press AnimationSpeed.OnAnimationSpeedNextClick" );
			Assert.Equal( "AnimationSpeed_Fast", Saved.AnimationSpeedFactor.name );
			Assert.Equal( 1f, ApplicationManager.FeedbackDurationScaler( 2f ) );

			frontend.Execute( "press AnimationSpeed.OnAnimationSpeedPreviousClick" );
			Assert.Equal( "AnimationSpeed_Normal", Saved.AnimationSpeedFactor.name );
			Assert.Equal( 2f, ApplicationManager.FeedbackDurationScaler( 2f ) );
		}

		[ Fact ]
		public void Language_IsSaved_AndAppliedToShownTexts()
		{
			Frontend frontend = LaunchToSettings();

			// The argument names the language. Two Escapes return to the main menu, quit raises
			// the confirmation popup, and "screens" prints the shown texts into m_Out.
			frontend.Execute( "press SettingScreen.OnLanguageButtonTriggered French" );
			frontend.Execute( "key Escape" );
			frontend.Execute( "key Escape" );
			frontend.Execute( "press MainMenuScreen.OnQuitButtonTrigger" );
			frontend.Execute( "screens" );

			Assert.Equal( "French", Saved.Language );
			Assert.Contains( LocalizationInterface.GetLocalizedText( "Popup/QuitAppConfirm" ), m_Out.ToString() );
			// Checking the prefix proves the looked-up text is the French one, not only that the
			// printed and looked-up texts agree.
			Assert.StartsWith( "Voulez", LocalizationInterface.GetLocalizedText( "Popup/QuitAppConfirm" ) );
		}

		[ Fact ]
		public void Escape_GoesBackThroughTheScreenHistory()
		{
			Frontend frontend = LaunchToSettings();
			Assert.Equal( "SettingScreen", TopScreen );

			frontend.Execute( "key Escape" );
			Assert.Equal( "OptionScreen", TopScreen );

			frontend.Execute( "key Escape" );
			Assert.Equal( "MainMenuScreen", TopScreen );
		}

		[ Fact ]
		public void Quit_AsksFirst()
		{
			Frontend frontend = Launch();

			// No leaves the game running; only Yes sets QuitRequested, and the popup is asked
			// again on each quit.
			frontend.Execute( "press MainMenuScreen.OnQuitButtonTrigger" );
			frontend.Execute( "press GenericPopup.DefaultNoButton" );
			Assert.False( EngineLoop.QuitRequested );

			frontend.Execute( "press MainMenuScreen.OnQuitButtonTrigger" );
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			Assert.True( EngineLoop.QuitRequested );
		}

		[ Fact ]
		public void Quit_WhileLoggedIn_WaitsUntilTheLobbyIsLeft()
		{
			SignedIn( frontend =>
			{
				// While signed in, a quit is held back: after one frame the manager has only
				// raised AskToQuit, and the quit is requested later, which WaitFor polls for.
				Application.Quit();
				EngineLoop.Frame();
				Assert.False( EngineLoop.QuitRequested );
				Assert.True( MonoSingleton< ApplicationManager >.Instance.AskToQuit );

				WaitFor( frontend, () => EngineLoop.QuitRequested );
				Assert.True( EngineLoop.QuitRequested );
			} );
		}

		[ Fact ]
		public void Achievements_AreListedWithTheirProgress_FromTheProfile()
		{
			SignedIn( frontend =>
			{
				// As a card paid without credits does.
				AchievementManager.Instance.ActivateAchievement( EAchievementList.ItsASteal );
				frontend.Execute( "press MainMenuScreen.OnProfileButtonTriggerWhenLoggedIn" );
				WaitFor( frontend, () => TopScreen == "PlayerProfileScreen" );
				// GameTypes.GetValue reads a field of the screen by name; the tests use it
				// throughout to reach the texts of private fields.
				Assert.Equal( "1", ( (TMPro.TMP_Text)GameTypes.GetValue( Frontend.ShownScreens().OfType< PlayerProfileScreen >().Single(), "TxtAchievementCount" ) ).text );

				frontend.Execute( "press PlayerProfileScreen.OnAchievementClick" );
				EngineLoop.Frame();
				var screen = Frontend.ShownScreens().OfType< AchievementScreen >().Single();
				// The screen holds one panel per value of EAchievementList.
				Assert.Equal( Enum.GetValues( typeof( EAchievementList ) ).Length, screen.GetComponentsInChildren< AchievementPanel >().Length );
				Func< string, string > text = field => ( (TMPro.TMP_Text)GameTypes.GetValue( screen, field ) ).text;
				frontend.Execute( "press AchievementPanel[AchievementID=ItsASteal].Select" );
				Assert.Equal( AchievementManager.Instance.GetAchievementTitle( EAchievementList.ItsASteal ), text( "AchievementTitle" ) );
				// The progress and total fields joined read as "1 / 1" for the achievement just
				// earned, and as "0 / 10" for Terraformer, which has not been started.
				Assert.Equal( "1 / 1", text( "AchievementTextProgress" ) + text( "AchievementTextTotal" ) );
				frontend.Execute( "press AchievementPanel[AchievementID=Terraformer].Select" );
				Assert.Equal( "0 / 10", text( "AchievementTextProgress" ) + text( "AchievementTextTotal" ) );
			} );
		}

		[ Fact ]
		public void Register_RefusesATakenNameAndABadEmail_AsTheServiceAnswers_ThenSignsIn()
		{
			WithServices( Alice(), ( frontend, accounts ) =>
			{
				OpenLogin( frontend );
				frontend.Execute( "press LoginScreen.OnRegisterButtonTriggered" );
				// Reads an error text field of the register screen by name; it is empty until an
				// answer has been shown.
				Func< string, string > error = field => ( (TMPro.TMP_Text)GameTypes.GetValue( Frontend.ShownScreens().OfType< RegisterScreen >().Single(), field ) ).text;
				Action< string, string > register = ( name, mail ) =>
				{
					// Every attempt fills all four fields again and then submits, so nothing is
					// carried over from the attempt before.
					foreach ( string command in new[] { "OnUsernameModified " + name, "OnEmailModified " + mail, "OnPasswordModified bob-pass", "OnPasswordConfirmationModified bob-pass", "OnRegisterButtonTriggerd" } )
					{
						frontend.Execute( "press RegisterScreen." + command );
					}
				};

				// The seeded login name differs from this one only in case, yet the answer is that
				// the name is taken.
				register( "Alice", "bob@example.org" );
				WaitFor( frontend, () => error( "LoginErrorTxt" ).Length > 0 );
				Assert.Equal( LocalizationInterface.GetLocalizedText( "ErrorMsg/UsernameUsed" ), error( "LoginErrorTxt" ) );
				// An address ending in ".c" is refused, with the message in the e-mail field
				// rather than the login field.
				register( "bob", "bob@example.c" );
				WaitFor( frontend, () => error( "EmailErrorTxt" ).Length > 0 );
				Assert.Equal( LocalizationInterface.GetLocalizedText( "ErrorMsg/InvalidEmailMsg" ), error( "EmailErrorTxt" ) );

				// A valid registration signs in directly, and the service stores the given address
				// on the new account.
				register( "bob", "bob@example.org" );
				WaitFor( frontend, () => TM_NordadexManager.Instance.IsLoggedIn() );
				Assert.Equal( "bob", TM_NordadexManager.Instance.RestApi.User.LoginName );
				Assert.Equal( "bob@example.org", accounts.ById( TM_NordadexManager.Instance.RestApi.User.UserId ).Email );
			} );
		}

		[ Fact ]
		public void Login_RefusesAWrongPassword_ThenSignsIn_AndLogsOutFromTheProfile()
		{
			WithServices( Alice(), ( frontend, accounts ) =>
			{
				OpenLogin( frontend );
				LogIn( frontend, "alice", "wrong" );
				var error = (TMPro.TMP_Text)GameTypes.GetValue( Frontend.ShownScreens().OfType< LoginScreen >().Single(), "ErrorMessageText" );
				// The wait needs both the error shown and no login in progress, so the check runs
				// on the answer to this attempt.
				WaitFor( frontend, () => error.gameObject.activeInHierarchy && !TM_NordadexManager.Instance.IsLoggingIn );
				Assert.Equal( LocalizationInterface.GetLocalizedText( "ErrorMsg/IncorrectPassEmailMsg" ), error.text );
				Assert.False( TM_NordadexManager.Instance.IsLoggedIn() );

				LogIn( frontend, "alice", "alice-pass" );
				WaitFor( frontend, () => TM_NordadexManager.Instance.IsLoggedIn() && TopScreen == "MainMenuScreen" );
				// The current state is cast to a Unity Object to read its name.
				Func< string > state = () => ( (UnityEngine.Object)TM_NordadexManager.Instance.ConnectionStateMachine.CurrentState ).name;
				Assert.Equal( "LoggedIn", state() );
				frontend.Execute( "press MainMenuScreen.OnProfileButtonTriggerWhenLoggedIn" );
				WaitFor( frontend, () => TopScreen == "PlayerProfileScreen" );
				frontend.Execute( "press PlayerProfileScreen.OnLogOutClick" );
				// Logging out clears IsLoggedIn at once, but the state machine reaches LoggedOut
				// only after one more frame.
				Assert.False( TM_NordadexManager.Instance.IsLoggedIn() );
				EngineLoop.Frame();
				Assert.Equal( "LoggedOut", state() );
			} );
		}

		[ Fact ]
		public void ResetPassword_RefusesAnUnknownEmail_AndTheNewPasswordSignsIn()
		{
			WithServices( Alice(), ( frontend, accounts ) =>
			{
				OpenLogin( frontend );
				frontend.Execute( "press LoginScreen.OnForgotPasswordClick true" );
				frontend.Execute( "type ResetPasswordScreen.emailInputField nobody@example.org" );
				frontend.Execute( "press ResetPasswordScreen.OnResetPasswordClick" );
				var text = (TMPro.TMP_Text)GameTypes.GetValue( Frontend.ShownScreens().OfType< ResetPasswordScreen >().Single(), "errorMessageText" );
				// The service answers an unknown address with the error text made visible; the
				// wait is on that activation.
				WaitFor( frontend, () => text.gameObject.activeInHierarchy );
				Assert.Equal( LocalizationInterface.GetLocalizedText( "Menus/ResetPasswordBadEmail" ), text.text );

				frontend.Execute( "type ResetPasswordScreen.emailInputField alice@example.org" );
				frontend.Execute( "press ResetPasswordScreen.OnResetPasswordClick" );
				WaitFor( frontend, () => TopScreen == "GenericPopup" );
				// The reset replaces the stored password; the login below reads the new one from
				// the account, so the test never needs to know how it is made.
				Assert.NotEqual( "alice-pass", accounts.ById( 7 ).Password );
				frontend.Execute( "press GenericPopup.DefaultOkButton" );
				// Back where the player came from: the login screen again from the profile button.
				if ( !Frontend.ShownScreens().Any( screen => screen is LoginScreen ) )
				{
					// The OK button can leave a screen other than the login one on top, so the
					// login screen is opened again when it is not shown.
					OpenLogin( frontend );
				}
				LogIn( frontend, "alice", accounts.ById( 7 ).Password );
				WaitFor( frontend, () => TM_NordadexManager.Instance.IsLoggedIn() );
				Assert.True( TM_NordadexManager.Instance.IsLoggedIn() );
			} );
		}

		[ Fact ]
		public void OnlineVersion_ANewerOneBlocksTheOnlineScreens_TheSameOneOpensThem()
		{
			Servers.Accounts services = Alice();
			// With the service announcing version 1, the profile button shows the update-required
			// popup and no login screen; after the same running service is set to 0, a relaunch
			// lets the login screen open.
			services.OnlineVersion = 1;
			WithServices( services, ( frontend, accounts ) =>
			{
				frontend.Execute( "press MainMenuScreen.OnProfileButtonTriggerWhenLoggedOut" );
				WaitFor( frontend, () => TopScreen == "GenericPopup" );
				Assert.Equal( LocalizationInterface.GetLocalizedText( "ErrorMsg/UpdateRequired" ), PopupText( "Title" ) );
				Assert.DoesNotContain( Frontend.ShownScreens(), screen => screen is LoginScreen );

				accounts.OnlineVersion = 0;
				Frontend relaunched = Launch( false );
				OpenLogin( relaunched );
				Assert.Equal( "LoginScreen", TopScreen );
			} );
		}

		[ Fact ]
		public void Achievements_AreSyncedWithTheServiceOnLogin_AndTheProfileIsSavedToIt()
		{
			Servers.Accounts services = Alice();
			// The account starts with two awards while ItsASteal is earned only locally; after
			// sign-in each side has gained what the other had, as the asserts name.
			services.ById( 7 ).Awards.Add( "ACHIEVEMENT_03" );
			// A tutorial lesson's achievement (lesson 2's).
			services.ById( 7 ).Awards.Add( "ACHIEVEMENT_21" );
			WithServices( services, ( frontend, accounts ) =>
			{
				AchievementManager.Instance.ActivateAchievement( EAchievementList.ItsASteal );
				SignIn( frontend );
				// "00" pads the enum value to two digits, so a value of 5 would give
				// "ACHIEVEMENT_05".
				WaitFor( frontend, () => accounts.ById( 7 ).Awards.Contains( "ACHIEVEMENT_" + ( (int)EAchievementList.ItsASteal ).ToString( "00" ) ) );
				Assert.True( AchievementManager.Instance.IsAchievementActivated( EAchievementList.NewHome ) );
				Assert.True( AchievementManager.Instance.IsAchievementActivated( EAchievementList.TutorialStandradProjects ) );
				Assert.False( AchievementManager.Instance.IsAchievementActivated( EAchievementList.WinnerWinnerTerraformer ) );
				Assert.DoesNotContain( "ACHIEVEMENT_19", accounts.ById( 7 ).Awards );
				Assert.Contains( "ACHIEVEMENT_" + ( (int)EAchievementList.ItsASteal ).ToString( "00" ), accounts.ById( 7 ).Awards );

				// A cloud save (as leaving a lesson makes) posts the profile to the account's slot.
				MonoSingleton< ApplicationManager >.Instance.SaveGameConfiguration( true );
				// True asks for a cloud save; the "Template" slot's content must equal the
				// JsonUtility serialization of the profile, character for character.
				WaitFor( frontend, () => accounts.ById( 7 ).GameData.ContainsKey( "Template" ) );
				Assert.Equal( JsonUtility.ToJson( MonoSingleton< ApplicationManager >.Instance.Configuration.Profile ), accounts.ById( 7 ).GameData[ "Template" ][ "Content" ] );
			} );
		}

		[ Fact ]
		public void Profile_ShowsTheRankTheServiceKeeps_AndTheLeaderboardListsThePlayersByScore()
		{
			// The leaderboard orders by Score: 1700, 1600, 1400 give ranks 1, 2, 3. The profile
			// shows the signed-in account's Score as its ranking and NbGames as its match count.
			var services = new Servers.Accounts( new List< Servers.Account >
			{
				new Servers.Account { UserId = 7, LoginName = "alice", Password = "alice-pass", Score = 1600, NbGames = 25 },
				new Servers.Account { UserId = 8, LoginName = "bob", Password = "bob-pass", Score = 1700, NbGames = 30 },
				new Servers.Account { UserId = 9, LoginName = "carol", Password = "carol-pass", Score = 1400, NbGames = 3 },
			} );
			WithServices( services, ( frontend, accounts ) =>
			{
				SignIn( frontend );
				// RankInfo is set once the rank answer arrives, so the profile opened after it
				// shows filled texts.
				WaitFor( frontend, () => TM_NordadexManager.Instance.RestApi.RankInfo != null );
				frontend.Execute( "press MainMenuScreen.OnProfileButtonTriggerWhenLoggedIn" );
				WaitFor( frontend, () => TopScreen == "PlayerProfileScreen" );
				var profile = Frontend.ShownScreens().OfType< PlayerProfileScreen >().Single();
				Func< object, string, string > text = ( part, field ) => ( (TMPro.TMP_Text)GameTypes.GetValue( part, field ) ).text;
				Assert.Equal( "1600 25 alice", text( profile, "TxtRanking" ) + " " + text( profile, "TxtTotalMatch" ) + " " + text( profile, "TxtPlayerName" ) );

				frontend.Execute( "key Escape" );
				WaitFor( frontend, () => TopScreen == "MainMenuScreen" );
				frontend.Execute( "press MainMenuScreen.OnOnlineButtonTriggerWhenLoggedIn" );
				WaitFor( frontend, () => TopScreen == "OnlineGameScreen" );
				frontend.Execute( "press OnlineGameScreen.OnLeaderboardClick" );
				WaitFor( frontend, () => UnityEngine.Object.FindObjectsOfType< LeaderboardPlayerInfo >().Length == 3 );
				// FindObjectsOfType gives no set order, so the rows are sorted by their text
				// before comparing; "#1" sorts before "#2" and "#3".
				var rows = UnityEngine.Object.FindObjectsOfType< LeaderboardPlayerInfo >().Select( row => text( row, "LeaderboardRankTxt" ) + " " + text( row, "PlayerNameTxt" ) ).OrderBy( row => row );
				// The signed-in player stands in the box of their own.
				Assert.Equal( new[] { "#1 bob", "#2 alice", "#3 carol" }, rows );
				// Once the rows show, the loading row is hidden.
				var leaderboard = Frontend.ShownScreens().OfType< LeaderboardScreen >().Single();
				// The coroutine field is null once the rows are built; only then is the loading
				// row checked.
				WaitFor( frontend, () => GameTypes.GetValue( leaderboard, "m_LeaderboardInstantiationCoroutine" ) == null );
				Assert.False( ( (GameObject)GameTypes.GetValue( leaderboard, "LoadingLeaderboardInfo" ) ).activeSelf );
			} );
		}

		[ Fact ]
		public void MoreGames_Help_Push_AndAnalytics_ReachTheirServices_OrStandIns()
		{
			var logged = new List< string >();
			// Collects every Unity log message text; removed in the finally below so later tests
			// do not keep adding to it.
			LogCallback listen = ( text, trace, type ) => logged.Add( text );
			Application.logMessageReceived += listen;
			try
			{
				WithServices( Alice(), ( frontend, accounts ) =>
				{
					// The notification service's initialization is logged during the boot inside
					// WithServices.
					Assert.Contains( logged, line => line.StartsWith( "OneSignal: initialized" ) );
					// Two settings changed, as a hand changes them.
					foreach ( string command in new[] { "press MainMenuScreen.OnOptionButtonTrigger", "press OptionScreen.OnSettingButtonTriggered", "type MusicVolume.m_Slider 0.4",
						"press MusicVolume.OnPointerUp", "press AutomaticallyEndTurn.OnToggleChanged", "key Escape", "key Escape" } )
					{
						frontend.Execute( command );
					}
					frontend.Execute( "press MainMenuScreen.OnMoreGamesButtonTriggered" );
					WaitFor( frontend, () => TopScreen == "CrossPromoView" );
					Assert.Equal( "CrossPromoView", TopScreen );
					frontend.Execute( "key Escape" );
					frontend.Execute( "press MainMenuScreen.OnOptionButtonTrigger" );
					frontend.Execute( "press OptionScreen.SupportButton" );
					Assert.Contains( "Helpshift: would show the FAQs.", logged );
					frontend.Execute( "key Escape" );
					OpenLogin( frontend );
					frontend.Execute( "press LoginScreen.OnForgotPasswordClick true" );
					frontend.Execute( "press ResetPasswordScreen.OnContactSupportClick" );
					Assert.Contains( "Helpshift: would open a support conversation.", logged );
				} );

				// Without the services (nothing on the port), more games says there is no connection.
				Environment.SetEnvironmentVariable( NetworkParameters.REST_PORT_SETTING, FreePort().ToString() );
				Frontend offline = Launch( false );
				offline.Execute( "press MainMenuScreen.OnMoreGamesButtonTriggered" );
				WaitFor( offline, () => TopScreen == "GenericPopup" );
				Assert.Equal( LocalizationInterface.GetLocalizedText( "ErrorMsg/NoConnection" ), PopupText( "Title" ) );
			}
			finally
			{
				Application.logMessageReceived -= listen;
				Environment.SetEnvironmentVariable( NetworkParameters.REST_PORT_SETTING, null );
			}

			// The analytics went to the local log: the boot, the screens shown with their attributes.
			var events = File.ReadAllLines( Path.Combine( m_DataPath, "analytics.log" ) ).Select( Newtonsoft.Json.Linq.JObject.Parse ).ToList();
			Assert.Contains( events, e => (string)e[ "event" ] == "APP_BOOT" );
			// The more-games view opened and closed, the contact button pressed.
			Assert.Equal( new[] { "CROSSPROMO_OPENED", "CROSSPROMO_CLOSED", "CUSTOMER_SUPPORT_DISPLAYED" },
				events.Select( e => (string)e[ "event" ] ).Where( e => e.StartsWith( "CROSSPROMO" ) || e.StartsWith( "CUSTOMER" ) ) );
			Assert.Contains( events, e => (string)e[ "event" ] == "SCREEN_DISPLAY" && (string)e[ "attributes" ][ "screen_current" ] == "OptionScreen"
				&& (string)e[ "attributes" ][ "context" ] == "outgame" );
			// Joins every change of one setting as old>new pairs with spaces; a single change each
			// gives "1>0.4" and "False>True", and a second change would add a pair.
			Func< string, string > change = setting => string.Join( " ", events.Where( e => (string)e[ "event" ] == "SETTING_CHANGE" && (string)e[ "attributes" ][ "setting" ] == setting )
				.Select( e => (string)e[ "attributes" ][ "value_old" ] + ">" + (string)e[ "attributes" ][ "value_new" ] ) );
			Assert.Equal( "1>0.4", change( "music" ) );
			Assert.Equal( "False>True", change( "automatic_end_turn" ) );
		}

		private static Servers.Accounts Alice()
		{
			// The single account has id 7, which the other tests look up with ById( 7 ).
			return new Servers.Accounts( new List< Servers.Account > { new Servers.Account { UserId = 7, LoginName = "alice", Password = "alice-pass", Email = "alice@example.org" } } );
		}

		/// <summary>Opens the login screen from the main menu's profile button.</summary>
		private static void OpenLogin( Frontend aFrontend )
		{
			aFrontend.Execute( "press MainMenuScreen.OnProfileButtonTriggerWhenLoggedOut" );
			WaitFor( aFrontend, () => TopScreen == "LoginScreen" );
		}

		/// <summary>Types the name and the password on the login screen, then logs in, once an attempt in flight (the saved login's at the start) has ended.</summary>
		private static void LogIn( Frontend aFrontend, string aName, string aPassword )
		{
			// Without this wait, the login typed here could start while the boot's saved login is
			// still in flight.
			WaitFor( aFrontend, () => !TM_NordadexManager.Instance.IsLoggingIn );
			aFrontend.Execute( "type LoginScreen.UsernameInputField " + aName );
			aFrontend.Execute( "type LoginScreen.PasswordInputField " + aPassword );
			aFrontend.Execute( "press LoginScreen.OnLoginButtonTriggered" );
		}

		/// <summary>Signs in as alice from the main menu.</summary>
		private static void SignIn( Frontend aFrontend )
		{
			OpenLogin( aFrontend );
			LogIn( aFrontend, "alice", "alice-pass" );
			// WaitFor does not fail on timeout, so the asserts below are what report a sign-in
			// that never finished.
			WaitFor( aFrontend, () => TM_NordadexManager.Instance.IsLoggedIn() && TopScreen == "MainMenuScreen" );
			Assert.True( TM_NordadexManager.Instance.IsLoggedIn() );
			Assert.Equal( "MainMenuScreen", TopScreen );
		}

		/// <summary>Runs the job signed in to the servers' stand-in (on this machine), from the main menu.</summary>
		private void SignedIn( Action< Frontend > aJob )
		{
			WithServices( Alice(), ( frontend, accounts ) =>
			{
				SignIn( frontend );
				aJob( frontend );
			} );
		}

		/// <summary>Stops the servers' stand-in of the job that WithServices runs (their connections drop).</summary>
		private Action m_StopServices;

		/// <summary>Runs the job from the main menu with the servers' stand-in (on this machine) serving those accounts.</summary>
		private void WithServices( Servers.Accounts accounts, Action< Frontend, Servers.Accounts > aJob )
		{
			// Both ports are chosen before either server starts, each from its own probe.
			int restPort = FreePort(), gamePort = FreePort();
			var rest = new Servers.AccountServer( accounts, restPort );
			var game = new Servers.GameServer( accounts, gamePort );
			rest.Start();
			game.Start();
			// Kept in the field so the finally below can stop both servers however the job ends.
			m_StopServices = () => { rest.Stop(); game.Stop(); };
			// Set before the job calls Launch, so the boot sees these ports; a relaunch within the
			// job sees them too.
			Environment.SetEnvironmentVariable( NetworkParameters.REST_PORT_SETTING, restPort.ToString() );
			Environment.SetEnvironmentVariable( NetworkParameters.GAME_PORT_SETTING, gamePort.ToString() );
			try
			{
				// Launch() declines the tutorial, so the job starts on the main menu.
				aJob( Launch(), accounts );
			}
			finally
			{
				// Cleared even when the job throws, so a later test does not boot against servers
				// that have stopped.
				Environment.SetEnvironmentVariable( NetworkParameters.REST_PORT_SETTING, null );
				Environment.SetEnvironmentVariable( NetworkParameters.GAME_PORT_SETTING, null );
				m_StopServices();
			}
		}

		/// <summary>
		/// Runs the host's real-time wait until the network's answers have come, a minute at most,
		/// then one frame more, so that what they showed has started.
		/// </summary>
		private static void WaitFor( Frontend aFrontend, Func< bool > aDone )
		{
			// At most 300 waits of 0.2 seconds, 60 seconds in all; the condition is checked first,
			// so one already true costs no wait, but a frame always runs afterwards.
			for ( int i = 0; i < 300 && !aDone(); i++ )
			{
				aFrontend.Execute( "wait 0.2" );
			}
			EngineLoop.Frame();
		}

		private static int FreePort()
		{
			// Port 0 lets the system choose a free loopback port; the listener is stopped so the
			// server can bind that port.
			var listener = new TcpListener( IPAddress.Loopback, 0 );
			listener.Start();
			int port = ( (IPEndPoint)listener.LocalEndpoint ).Port;
			listener.Stop();
			return port;
		}

		[ Fact ]
		public void Options_ShowTheVersionAndPages_AndOpenTheLinks()
		{
			Frontend frontend = Launch();
			frontend.Execute( "press MainMenuScreen.OnOptionButtonTrigger" );

			frontend.Execute( "press OptionScreen.OnCreditButtonTriggered" );
			frontend.Execute( "screens" );
			// "screens" prints the credits, whose text must contain this version.
			Assert.Contains( "Version 1.05", m_Out.ToString() );
			frontend.Execute( "key Escape" );
			frontend.Execute( "press OptionScreen.OnRulesButtonTriggered" );
			Assert.Equal( "MultiTabScreen", TopScreen );
			frontend.Execute( "key Escape" );
			frontend.Execute( "press OptionScreen.OnLegalButtonTriggered" );
			Assert.Equal( "LegalScreen", TopScreen );
			frontend.Execute( "key Escape" );
			frontend.Execute( "press OptionScreen.OnSupportButtonTriggered" );
			frontend.Execute( "press OptionScreen.OnTwitterButtonTriggered" );

			// Application.OpenedURLs records the links the game opened; the support button is
			// pressed too, but only the link button is checked.
			Assert.Contains( Application.OpenedURLs, url => url.Contains( "twitter" ) );
		}

		[ Fact ]
		public void FirstRun_OffersTheTutorial_AndTheRatePromptComesWhenDue()
		{
			Launch( false );
			Assert.Equal( "GenericPopup", TopScreen );

			// A prepared configuration is copied over the saved one, four directories up from the
			// working directory; on the relaunch the rate popup is on top instead of the tutorial
			// offer.
			string rated = File.ReadAllText( Path.Combine( "..", "..", "..", "..", "host", "examples", "rate", "BaseConfiguration", "Configuration.json" ) );
			File.WriteAllText( ConfigurationFile, rated );
			Launch( false );
			Assert.Equal( "RatePopupScreen", TopScreen );
		}
	}
}
