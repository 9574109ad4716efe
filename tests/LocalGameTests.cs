/*
 * Drives whole local games through the Frontend's text commands and the simulated engine loop,
 * then checks the game's data, its screens and its saves. Each test starts from Boot.Relaunch,
 * most through LaunchFast and StartGame, which leave the game at the corporation choice;
 * PlayHumanUntil then advances simulated time in half-second steps and answers whatever the human
 * is shown until a condition holds. Deal, PlayCard, Use, Answer and EndTurn script single actions
 * on top of it, and the static properties read the live game through GameManager.Instance, so they
 * hold only while a game exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Host;
using LorvaTor;
using LorvaTor.AchievementModule;
using LorvaTor.EltaVio;
using LorvaTor.SaveModule;
using RentaBex.Common.Plugin.Domain.Data;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The local game's jobs, each from the start as the host boots the game.
	/// </summary>
	public class LocalGameTests : EngineTest
	{
		/// <summary>
		/// Collects everything the Frontend prints; the terms test clears it before each screens
		/// command so that only that listing is searched.
		/// </summary>
		private readonly StringWriter m_Out = new StringWriter();

		/// <summary>
		/// Read through the server connection rather than Game, so it works on the creation screen
		/// before any game object exists.
		/// </summary>
		private static TM_GameInfo GameInfo => TM_NordadexManager.Instance.ServerConnection.GameInfo;

		/// <summary>Boots, declines the tutorial and opens the local game's creation screen.</summary>
		private Frontend LaunchToCreation()
		{
			// Declines the tutorial offered at start with the No button so that no lesson begins;
			// unlike LaunchFast, the animation settings are left as they are.
			Boot.Relaunch();
			Frontend frontend = new Frontend( m_Out );
			frontend.RunBoot();
			frontend.Execute( "press GenericPopup.DefaultNoButton" );
			frontend.Execute( "press MainMenuScreen.OnLocalButtonTrigger" );
			return frontend;
		}

		/// <summary>
		/// Null outside a game, e.g. after leaving to the main menu, so the helpers built on it
		/// throw when used then.
		/// </summary>
		private static TM_Game Game => GameManager.Instance.Game;

		/// <summary>
		/// The board data of a player by local id: its resource bank, hand, played cards,
		/// corporation and rating.
		/// </summary>
		private static TM_PlayerBoardData Board( int aPlayerId ) => Game.GameData.GetPlayerBoardData( aPlayerId );

		/// <summary>
		/// The local id of the first player whose agent is a TM_HumanAgent; First throws if no
		/// player is human, and in a game of two humans it names only the first of them.
		/// </summary>
		private static int Human => Game.GameInfo.GetPlayersLocalIDs().First( id => Game.GameInfo.GetPlayerWithLocalId( id ).Agent is TM_HumanAgent );

		/// <summary>
		/// Matches the shown screens by their type's name, so a subclass with another name does not
		/// count as the screen asked for.
		/// </summary>
		private static bool Shown( string aScreen ) => Frontend.ShownScreens().Any( s => s.GetType().Name == aScreen );

		/// <summary>
		/// The phase the game flow is in, e.g. Research, Action, Production or PlayerOrder, which
		/// the waits below compare against.
		/// </summary>
		private static EStateMachine Phase => Game.GameFlow.CurrentPhase;

		/// <summary>
		/// Reads the progression held in the configuration in memory, not the file; Single throws
		/// unless the achievement has exactly one entry.
		/// </summary>
		private static bool Unlocked( EAchievementList aAchievement ) => ApplicationManager.Instance.Configuration.AchievementProgression.Single( a => a.AchievementID == aAchievement ).AchievementActivated;

		/// <summary>
		/// Boots, picks the fastest animations in the settings, then makes a local game with the
		/// base rules against AI opponents of the levels given, and waits for the set-up's first
		/// question to the human.
		/// </summary>
		private Frontend StartGame( params int[] aAILevels )
		{
			// The draft is left off: this overload passes false to the one that takes the draft
			// flag.
			return StartGame( false, aAILevels );
		}

		/// <summary>Boots with the fastest animations, before the main menu's choice of game.</summary>
		private Frontend LaunchFast()
		{
			Boot.Relaunch();
			// Coarser frames on the same simulated time: whole games stay quick to run.
			EngineLoop.FixedStep = 0.1f;
			Frontend frontend = new Frontend( m_Out );
			frontend.RunBoot();
			frontend.Execute( "press GenericPopup.DefaultNoButton" );
			// Each command of FastAnimations is run in turn after the tutorial is declined, so the
			// settings are chosen before any game is created.
			foreach ( string command in FastAnimations )
			{
				frontend.Execute( command );
			}
			return frontend;
		}

		/// <summary>The same, with the draft variant on (the creation screen's default) or off.</summary>
		private Frontend StartGame( bool aDraft, params int[] aAILevels )
		{
			Frontend frontend = LaunchFast();
			frontend.Execute( "press MainMenuScreen.OnLocalButtonTrigger" );
			frontend.Execute( "press GameSettingsPanel.OnNextRules" );
			if ( !aDraft )
			{
				// The creation screen starts with the draft on, so one toggle turns it off.
				frontend.Execute( "press GameSettingsPanel.OnToggleDraft" );
			}
			// Each level adds a seat and then fills it with an AI of that level: StartGame(0, 1,
			// 2) makes three opponents, one of each level, and StartGame(2) a single hard one.
			foreach ( int level in aAILevels )
			{
				frontend.Execute( "press GameCreationScreen.AddPlayerClick" );
				frontend.Execute( "press GameCreationScreen.AddAIClick " + level );
			}
			frontend.Execute( "press GameCreationScreen.CreateGame" );
			// Up to 60 simulated seconds for the corporation choice to show; there is no assertion
			// here, so a game that never gets there shows up in the first step that expects the
			// popup.
			EngineLoop.RunUntil( () => Shown( "CorporationSelectionPopup" ), 60f );
			return frontend;
		}

		/// <summary>
		/// Plays the human's side as a hand would until the condition holds: the first corporation
		/// offered, the cards as offered (none bought), a pass at each turn, yes to each question and
		/// the first legal tile for a tile to place.
		/// </summary>
		private void PlayHumanUntil( Frontend aFrontend, Func< bool > aDone, float aMaxSeconds = 1200f )
		{
			// Steps half a second of simulated time until aDone holds or aMaxSeconds have passed;
			// the default of 1200 seconds allows at most 2400 steps.
			for ( float time = 0f; time < aMaxSeconds && !aDone(); time += 0.5f )
			{
				EngineLoop.RunSeconds( 0.5f );
				// Checked again right after the step, so that nothing is pressed once the
				// condition holds: a press could move the game past the state being waited for.
				if ( aDone() )
				{
					return;
				}
				// Only one screen is answered per step, in a fixed priority: a generic popup
				// first, then the corporation choice, the card selection, a tile to place and last
				// the end of turn.
				if ( Shown( "GenericPopup" ) )
				{
					// Yes to a question, OK to a notice.
					var popup = Frontend.ShownScreens().OfType< LorvaTor.ScreenModule.GenericPopup >().First();
					// The OK button is active only on a notice, so its activeSelf, read through
					// the private DefaultOkButton field, tells a notice from a yes or no question.
					aFrontend.Execute( ( (GameObject)GameTypes.GetValue( popup, "DefaultOkButton" ) ).activeSelf ? "press GenericPopup.DefaultOkButton" : "press GenericPopup.DefaultYesButton" );
				}
				else if ( Shown( "CorporationSelectionPopup" ) )
				{
					// No selector, so the press takes whichever corporation card it reaches,
					// unlike StartAsBeginner and ChooseCorporation which name one.
					aFrontend.Execute( "press CorporationCard.SelectCorporation" );
				}
				else if ( Shown( "CardSelectionScreen" ) )
				{
					// Confirmed with nothing toggled, so no card is bought and no credits are
					// spent.
					aFrontend.Execute( "press CardSelectionScreen.OnConfirmSelected" );
				}
				else if ( UnityEngine.Object.FindObjectsOfType< HexagonalBoardTile >().FirstOrDefault( t => t.IsHighlighted() ) is HexagonalBoardTile tile )
				{
					// A tile to place, e.g. a corporation's first action: the first legal one.
					aFrontend.Execute( "tap " + tile.BoardTileID );
				}
				else if ( UnityEngine.Object.FindObjectOfType< HUD_EndTurnPanel >() != null )
				{
					// Reached only when nothing else is asked, so the human passes every turn and
					// the game runs on through its generations.
					aFrontend.Execute( "press HUD_EndTurnPanel.OnEndTurnSelected" );
				}
			}
			// Reached only when the time ran out: the message names the phase, the generation and
			// the screens shown, to tell where the game stopped.
			Assert.True( aDone(), "the game did not get there: " + Phase + ", generation " + Game.GameData.GenerationLevel + ", shown " + string.Join( ",", Frontend.ShownScreens().Select( x => x.GetType().Name ) ) );
		}

		/// <summary>True while the human is asked for an action (the end of turn button shows).</summary>
		private static bool HumanToAct => Phase == EStateMachine.Action && Game.GameInfo.CurrentPlayerLocalId == Human
			&& UnityEngine.Object.FindObjectOfType< HUD_EndTurnPanel >() != null;

		/// <summary>
		/// Buys a project, milestone or award of the action popup: its use button, pressed again to
		/// pay without heat where the player may pay with heat, then yes.
		/// </summary>
		private static void Use( Frontend aFrontend, string aElement )
		{
			// The first press either reaches the yes or no question at once or, where heat may
			// pay, opens the choice of payment.
			aFrontend.Execute( "press " + aElement + ".OnUseButtonPressed" );
			// The action popup still showing means the payment choice was asked, and the second
			// press on the same element pays without heat.
			if ( Shown( "ActionPopup" ) )
			{
				aFrontend.Execute( "press " + aElement + ".OnUseButtonPressed" );
			}
			aFrontend.Execute( "press GenericPopup.DefaultYesButton" );
		}

		/// <summary>
		/// Deals cards to the human as the game's card cheat does (the deck is shuffled), with the
		/// credits and steel to pay for them; the cards leave the deck, so that none is drawn again.
		/// </summary>
		private static void Deal( int aCredits, int aSteel, params int[] aCards )
		{
			// The stock is set outright, not added to, so whatever the human held before is
			// replaced.
			Board( Human ).ResourceBank[ EResourceType.MegaCredit ].SetQuantityValue( aCredits );
			Board( Human ).ResourceBank[ EResourceType.Steel ].SetQuantityValue( aSteel );
			// Rebuilds the deck without the dealt cards. A Stack enumerates from its top and the
			// constructor pushes in order, so Reverse keeps the order: a deck 5, 9, 7 from the top
			// with 9 dealt enumerates as 5, 7, is reversed to 7, 5 and pushed, leaving 5 on top
			// again.
			Game.GameData.ActionCardsDeck = new Stack< int >( Game.GameData.ActionCardsDeck.Where( c => !aCards.Contains( c ) ).Reverse() );
			// The cards go to the hand directly, with no purchase, so the credits set above stay
			// whole for playing them.
			Board( Human ).AddCardsToHand( aCards.ToList() );
		}

		/// <summary>Opens the hand, expands the card, puts that much steel on it, plays it and confirms.</summary>
		private static void PlayCard( Frontend aFrontend, int aCard, int aSteel = 0 )
		{
			// Waits for the human's action turn, so the hand is opened only while the end of turn
			// panel shows.
			EngineLoop.RunUntil( () => HumanToAct, 30f );
			aFrontend.Execute( "press HUD_PlayerTray.OpenPlayerDeckView" );
			// The press on the small preview's CloseViewCards expands the card into the big
			// preview that the steel and confirm presses target by CardId.
			aFrontend.Execute( "press CardPreview[CardId=" + aCard + "].CloseViewCards" );
			for ( int i = 0; i < aSteel; i++ )
			{
				// Each press puts one more steel on the card: PlayCard(frontend, 50, 2) puts two
				// on card 50.
				aFrontend.Execute( "press ResourceConversionPanel[CardId=" + aCard + "].IncrementAmount" );
			}
			aFrontend.Execute( "press BigCardPreview[CardId=" + aCard + "].OnConfirmPressed" );
			// The yes confirms the play; PlayCard does not wait for the card's effect, so the
			// callers wait or Answer afterwards.
			aFrontend.Execute( "press GenericPopup.DefaultYesButton" );
		}

		/// <summary>Answers the screen a card's effect opens, once it shows, with those commands.</summary>
		private static void Answer( Frontend aFrontend, string aScreen, params string[] aCommands )
		{
			EngineLoop.RunUntil( () => Shown( aScreen ), 30f );
			// RunUntil returns at its timeout without failing, so this assertion names the screen
			// that never came.
			Assert.True( Shown( aScreen ), aScreen + " not shown" );
			// With no commands only the wait and the check are done, as for card 5 whose drawn
			// cards are read before anything is pressed.
			foreach ( string command in aCommands )
			{
				aFrontend.Execute( command );
			}
		}

		/// <summary>A game against an easy AI as the beginner corporation (no discount, no rule changed), to the human's first action.</summary>
		private Frontend StartAsBeginner()
		{
			// StartGame(0) gives one easy opponent.
			Frontend frontend = StartGame( 0 );
			// The beginner corporation is named in the press, so PlayHumanUntil does not choose
			// one itself; it only answers the rest of the set-up.
			frontend.Execute( "press CorporationCard[CorporationType=Beginner].SelectCorporation" );
			PlayHumanUntil( frontend, () => HumanToAct );
			Assert.Equal( ECorporationType.Beginner, Board( Human ).Corporation );
			return frontend;
		}

		/// <summary>Picks the first corporation offered but the beginner's, another than the one given where one is offered, then waits for the starting cards.</summary>
		private static ECorporationType ChooseCorporation( Frontend aFrontend, ECorporationType aOther = ECorporationType.None )
		{
			EngineLoop.RunUntil( () => Shown( "CorporationSelectionPopup" ), 30f );
			// OrderBy on a bool puts the cards that are not aOther first, false sorting before
			// true and the order kept otherwise; First then skips the beginner. With cards A, B
			// and the beginner and aOther A, the order is B, beginner, A and B is chosen; if A
			// were the only other card, A would be chosen again.
			ECorporationType lType = Frontend.ShownScreens().OfType< CorporationSelectionPopup >().Single().CorporationCards.OrderBy( c => c.CorporationType == aOther ).First( c => c.CorporationType != ECorporationType.Beginner ).CorporationType;
			aFrontend.Execute( "press CorporationCard[CorporationType=" + lType + "].SelectCorporation" );
			// Choosing a corporation leads on to the starting cards, so callers can toggle cards
			// at once.
			EngineLoop.RunUntil( () => Shown( "CardSelectionScreen" ), 30f );
			return lType;
		}

		/// <summary>True while the card selection's Done button takes a press.</summary>
		private static bool DoneEnabled => ( (UnityEngine.UI.Button)GameTypes.GetValue( Frontend.ShownScreens().OfType< CardSelectionScreen >().Single(), "DoneButton" ) ).interactable;

		/// <summary>Confirms the cards chosen through the Done button, which a hand presses only while it is enabled.</summary>
		private static void ConfirmCards( Frontend aFrontend )
		{
			// A press through the Frontend reaches OnConfirmSelected whatever the button shows, so
			// the assertion stops the test where a hand could not press.
			Assert.True( DoneEnabled );
			aFrontend.Execute( "press CardSelectionScreen.OnConfirmSelected" );
		}

		/// <summary>Ends the human's turn once the action played, then plays on to the human's next turn.</summary>
		private void EndTurn( Frontend aFrontend )
		{
			EngineLoop.RunUntil( () => HumanToAct, 30f );
			// An end of turn here passes the human's remaining actions.
			aFrontend.Execute( "press HUD_EndTurnPanel.OnEndTurnSelected" );
			// A popup after the end of turn, where one shows, is answered yes.
			if ( Shown( "GenericPopup" ) )
			{
				aFrontend.Execute( "press GenericPopup.DefaultYesButton" );
			}
			// The next turn is told from the one just ended by its full count of actions:
			// NbActionsLeft back at MaxNbActionPerTurn, e.g. 2 of 2 rather than the 1 left after
			// one action.
			PlayHumanUntil( aFrontend, () => HumanToAct && Game.GameInfo.CurrentPlayer.NbActionsLeft == GameManager.Instance.DataSet.MaxNbActionPerTurn );
		}

		[ Fact ]
		public void LocalGame_IsMadeWithTheChosenOpponentsAndSettings_AndRefusesTooFewOrTooManyPlayers()
		{
			Frontend frontend = LaunchToCreation();
			var button = (UnityEngine.UI.Button)GameTypes.GetValue( Frontend.ShownScreens().First( s => s is GameCreationScreen ), "CreateButton" );
			// The create button is disabled before any opponent is added, read through the private
			// CreateButton field.
			Assert.False( button.interactable );

			// The next page holds the rules, where the draft is turned off.
			frontend.Execute( "press GameSettingsPanel.OnNextRules" );
			frontend.Execute( "press GameSettingsPanel.OnToggleDraft" );
			// Five AI seats are asked for, with levels 0, 1, 2, 0 and 1 from level % 3.
			for ( int level = 0; level < 5; level++ )
			{
				frontend.Execute( "press GameCreationScreen.AddPlayerClick" );
				frontend.Execute( "press GameCreationScreen.AddAIClick " + level % 3 );
			}
			// One seat more than the game takes is not added.
			Assert.Equal( GameInfo.GetMaxPlayer(), GameInfo.GetPlayerCount() );
			// Enough seats now: the button takes a press.
			Assert.True( button.interactable );

			frontend.Execute( "press GameCreationScreen.CreateGame" );
			// The creation is waited on until the game object exists.
			EngineLoop.RunUntil( () => GameManager.Instance.Game != null, 30f );

			TM_Game game = GameManager.Instance.Game;
			Assert.NotNull( game );
			Assert.Equal( EGameVariant.BaseGame, game.GameInfo.GameVariantInfo.VariantType );
			// OfflineStandard is the state machine of a local game of one human; a second human
			// gives PassAndPlayStandard instead.
			Assert.Equal( EStateMachine.OfflineStandard, game.GameInfo.CurrentStateMachineID );
			// Only AI agents are kept, so the human's seat drops out.
			var levels = game.GameInfo.GetPlayersLocalIDs().Select( id => game.GameInfo.GetPlayerWithLocalId( id ).Agent ).OfType< TM_AIAgent >().Select( a => a.AILevel );
			// Enum values sort as numbers: the kept levels 0, 1, 2 and 0 become Easy Easy Medium
			// Hard, and the fifth add, level 1, is the seat refused.
			Assert.Equal( "Easy Easy Medium Hard", string.Join( " ", levels.OrderBy( l => l ) ) );
		}

		[ Fact ]
		public void SetUp_GivesEveryPlayerACorporationAndTheBoughtStartingCards_ThenResearchSellsCardsEachGeneration()
		{
			// One hard opponent, so the set-up also runs an AI's choices.
			Frontend frontend = StartGame( 2 );
			// Read afresh at each call, since the credits change as corporations and cards are
			// chosen.
			Func< int > onBoard = () => Board( Human ).ResourceBank[ EResourceType.MegaCredit ].Quantity;
			// A corporation's starting credits: the value of its one starting
			// IncreaseResourceEffect on mega credits that is not production; Single throws if it
			// has none or several.
			Func< ECorporationType, int > starting = type => GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType( type ).StartingEffects.OfType< IncreaseResourceEffect >().Single( e => e.ResourceType == EResourceType.MegaCredit && !e.IsResourceProduction ).Value;
			// The chosen corporation's credits stand on the board while the cards are chosen; going back to the corporations undoes it.
			ECorporationType first = ChooseCorporation( frontend );
			// Nothing is bought yet, so the board holds the corporation's starting credits alone.
			Assert.Equal( starting( first ), onBoard() );
			// Back to the corporation choice; the credits are taken back, so the next
			// corporation's amount stands alone.
			frontend.Execute( "press CardSelectionScreen.OnCorporationSelectionSelected" );
			// Another corporation than the first where one is offered, so the credits are checked
			// against a second amount.
			ECorporationType chosen = ChooseCorporation( frontend, first );
			Assert.Equal( starting( chosen ), onBoard() );
			// The first two cards offered are bought; a third is kept aside to try with too few
			// credits.
			List< int > bought = Board( Human ).AvailableCards.Take( 2 ).ToList();
			// The command is built once because the same press toggles the card on and then off
			// again.
			string third = "press CardSelectionScreen.ToggleSelectedCard " + Board( Human ).AvailableCards.ElementAt( 2 );
			bought.ForEach( id => frontend.Execute( "press CardSelectionScreen.ToggleSelectedCard " + id ) );
			Assert.True( DoneEnabled );
			// Credits short of a third card (as a cheat sets them): refused until it is put back.
			Board( Human ).ResourceBank[ EResourceType.MegaCredit ].SetQuantityValue( 3 * Game.GameData.CardPurchaseCost - 1 );
			// The third card toggled on costs one credit more than held: with a cost of 3 the
			// credits are 8, and three cards need 9.
			frontend.Execute( third );
			// The Done button refuses the purchase the credits cannot pay.
			Assert.False( DoneEnabled );
			// Toggled off again: two cards cost 6 of the 8, so Done is enabled.
			frontend.Execute( third );
			ConfirmCards( frontend );
			// The yes confirms the purchase.
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			PlayHumanUntil( frontend, () => Phase == EStateMachine.Action );

			Assert.Equal( chosen, Board( Human ).Corporation );
			// The hand holds exactly the two bought cards, in the order they were offered.
			Assert.Equal( bought, Board( Human ).HandCards );
			// The corporation applied once: its credits less the two cards.
			Assert.Equal( starting( chosen ) - 2 * Game.GameData.CardPurchaseCost, onBoard() );
			// Every player, the AI included, ends the set-up with a corporation.
			Assert.All( Game.GameInfo.GetPlayersLocalIDs(), id => Assert.NotEqual( ECorporationType.None, Board( id ).Corporation ) );

			// The next generation's research offers cards to buy again.
			PlayHumanUntil( frontend, () => Phase == EStateMachine.Research && Shown( "CardSelectionScreen" ) );
			int credits = Board( Human ).ResourceBank[ EResourceType.MegaCredit ].Quantity;
			int card = Board( Human ).AvailableCards.First();
			frontend.Execute( "press CardSelectionScreen.ToggleSelectedCard " + card );
			ConfirmCards( frontend );
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			// The purchase has landed once the card is in the hand; only then are the credits
			// compared.
			PlayHumanUntil( frontend, () => Board( Human ).HandCards.Contains( card ) );
			Assert.Equal( credits - Game.GameData.CardPurchaseCost, Board( Human ).ResourceBank[ EResourceType.MegaCredit ].Quantity );
		}

		[ Fact ]
		public void Passing_EndsTheGeneration_ProductionPaysResourcesAndRating_AndTheFirstPlayerTurns()
		{
			Frontend frontend = StartGame( 0 );
			// The human passes every turn, so the generation ends quickly and production begins.
			PlayHumanUntil( frontend, () => Phase == EStateMachine.Production );
			// The bank is kept and read again after production, so the checks below see the live
			// values.
			TM_PlayerResourceDataBank bank = Board( Human ).ResourceBank;
			// Production pays the credit production plus the terraforming rating: 10 held, 2
			// production and rating 20 give 32.
			int credits = bank[ EResourceType.MegaCredit ].Quantity + bank[ EResourceType.MegaCredit ].ProductionQuantity + Board( Human ).TerraformingRating;
			// The energy held turns into heat before heat production is added: 3 heat, 4 energy
			// and 1 heat production give 8.
			int heat = bank[ EResourceType.Heat ].Quantity + bank[ EResourceType.Energy ].Quantity + bank[ EResourceType.Heat ].ProductionQuantity;
			// The energy then holds only its production, the old stock having gone to heat.
			int energy = bank[ EResourceType.Energy ].ProductionQuantity;
			// The order is copied before it changes, for the rotation check below.
			List< int > order = Game.GameInfo.GenerationPlayerOrder.ToList();

			PlayHumanUntil( frontend, () => Phase == EStateMachine.PlayerOrder );
			Assert.Equal( credits, bank[ EResourceType.MegaCredit ].Quantity );
			Assert.Equal( heat, bank[ EResourceType.Heat ].Quantity );
			Assert.Equal( energy, bank[ EResourceType.Energy ].Quantity );

			PlayHumanUntil( frontend, () => Phase == EStateMachine.Research );
			// The next research is the second generation's.
			Assert.Equal( 2, Game.GameData.GenerationLevel );
			// The first player moves to the back: an order of 1, 2, 3 becomes 2, 3, 1.
			Assert.Equal( order.Skip( 1 ).Concat( order.Take( 1 ) ), Game.GameInfo.GenerationPlayerOrder );
		}

		[ Fact ]
		public void AIOpponents_OfEachLevel_TakeTheirTurns_AndTheirActionsAreLogged()
		{
			// Three opponents, one for each AI level 0, 1 and 2.
			Frontend frontend = StartGame( 0, 1, 2 );
			List< int > ais = Game.GameInfo.GetPlayersLocalIDs().Where( id => id != Human ).ToList();
			// An AI has acted once the history holds one of its GameActionEvents other than an end
			// of turn, so passes alone do not count.
			Func< int, bool > hasActed = ai => Game.GameInfo.GameState.Base.Events.OfType< GameActionEvent >().Any( e => e.PlayerLocalID == ai && e.ActionType != (int)EActionType.EndTurn );
			PlayHumanUntil( frontend, () => ais.All( hasActed ) );
			// The actions are shown as they are played, by the end of the generation at the latest.
			int generation = Game.GameData.GenerationLevel;
			PlayHumanUntil( frontend, () => Game.GameData.GenerationLevel > generation );

			// The logger's private list m_LogElements is read through GameTypes.GetValue; each
			// element names the player whose action it shows.
			var logged = ( (System.Collections.IList)GameTypes.GetValue( Game.HUD.GameOptions.PlayerLoggerMenu, "m_LogElements" ) ).Cast< PlayerLoggerElement >();
			Assert.All( ais, ai => Assert.Contains( logged, element => element.PlayerLocalID == ai ) );
		}

		[ Fact ]
		public void LastGeneration_ConvertsPlants_ScoresEveryone_AndShowsTheResult()
		{
			// One hard opponent.
			Frontend frontend = StartGame( 2 );
			// The opponent's card points (on card 32, which no deck deals), enough for an achievement, are not the human's.
			int opponent = Game.GameInfo.GetPlayersLocalIDs().First( id => id != Human );
			// Fifteen static points on card 32 go into the opponent's bank only.
			Board( opponent ).VictoryPointBank.AddVictoryPointEffect( new IncreaseVictoryPointEffect { VPEffect = ECardVPEffect.Static, Value = 15 }, 32 );
			// The human passes through every generation, so the limit is raised to 3000 simulated
			// seconds for a whole game.
			PlayHumanUntil( frontend, () => Shown( "ResultScreen" ), 3000f );
			// The achievement for a win stays locked: the 15 extra points are the opponent's.
			Assert.False( AchievementManager.Instance.IsAchievementActivated( EAchievementList.WinnerWinnerTerraformer ) );

			// The game ended with all three global parameters at their maximum.
			Assert.Equal( Game.GameData.OceanLevel.MaxValue, Game.GameData.OceanLevel.Value );
			Assert.Equal( Game.GameData.OxygenLevel.MaxValue, Game.GameData.OxygenLevel.Value );
			Assert.Equal( Game.GameData.TemperatureLevel.MaxValue, Game.GameData.TemperatureLevel.Value );
			// The HUD's bars read the same, on their parameter's range.
			Func< HUD_GlobalParameterBar, UnityEngine.UI.Slider > slider = bar => (UnityEngine.UI.Slider)GameTypes.GetValue( bar, "GlobalParameterSlider" );
			// The temperature slider's range starts at the parameter's minimum, so its value is
			// read on the same scale.
			Assert.Equal( Game.GameData.TemperatureLevel.MinValue, slider( Game.HUD.GlobalParameters.TemperatureBar ).minValue );
			Assert.Equal( Game.GameData.TemperatureLevel.Value, slider( Game.HUD.GlobalParameters.TemperatureBar ).value );
			Assert.Equal( Game.GameData.OxygenLevel.Value, slider( Game.HUD.GlobalParameters.OxygenBar ).value );
			// Every player has a final plant conversion event, the last generation's step before
			// scoring.
			Assert.All( Game.GameInfo.GetPlayersLocalIDs(), id => Assert.Contains( Game.GameInfo.GameState.Base.Events.OfType< FinalPlantConversionEvent >(), e => e.PlayerLocalID == id ) );
			// These same entries are polled below until a winner is named.
			List< PlayerScoreData > scores = Game.ScoreManager.GetPlayerScores();
			// The winner is named once the scoreboard has been shown.
			PlayHumanUntil( frontend, () => scores.Any( score => score.IsWinner ) );
			// One score for each player: the human and the AI.
			Assert.Equal( 2, scores.Count );
			var shown = Frontend.ShownScreens().OfType< ResultScreen >().Single().GetComponentsInChildren< PlayerResultScore >().Select( p => ( (TMPro.TMP_Text)GameTypes.GetValue( p, "FinalScore" ) ).text );
			// Both sides are sorted as strings, so the order on the screen does not matter.
			Assert.Equal( scores.Select( score => score.FinalScore.ToString() ).OrderBy( t => t ), shown.OrderBy( t => t ) );
			foreach ( PlayerScoreData score in scores )
			{
				// The terraforming score is the rating on the board.
				Assert.Equal( Board( score.PlayerLocalId ).TerraformingRating, score.TerraFormingScore );
				// The final score is the rating plus the card points plus the second item of each
				// award, milestone, city and greenery pair: rating 30, 12 points, one award of 5,
				// one milestone of 5, cities 4 and greeneries 6 total 62.
				Assert.Equal( score.TerraFormingScore + score.VictoryPoints + score.AwardsScore.Sum( a => a.Item2 ) + score.MilestonesScore.Sum( m => m.Item2 )
					+ score.CitiesScore.Sum( c => c.Item2 ) + score.GreeneriesScore.Sum( g => g.Item2 ), score.FinalScore );
			}
		}

		[ Fact ]
		public void LocalGame_IsSavedAfterEachEvent_ResumesWhereItWasLeft_AndAForfeitRemovesIt()
		{
			Frontend frontend = StartGame( 0 );
			// Generation two's research is a point where the game waits for the human.
			PlayHumanUntil( frontend, () => Game.GameData.GenerationLevel == 2 && Phase == EStateMachine.Research && Shown( "CardSelectionScreen" ) );
			int events = Game.GameInfo.GameState.Base.Events.Count;
			List< int > hand = Board( Human ).HandCards.ToList();
			int credits = Board( Human ).ResourceBank[ EResourceType.MegaCredit ].Quantity;
			// The single local save already holds every event so far.
			Assert.Equal( events, SaveGameManager.Instance.GetLocalGames().Single().GameState.Base.Events.Count );

			frontend.Execute( "press HUD_HamburgerButton.OnMainMenu" );
			// Leaving asks first; yes goes to the main menu.
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			EngineLoop.RunUntil( () => Shown( "MainMenuScreen" ), 30f );
			// Leaving ends the game object.
			Assert.Null( Game );
			frontend.Execute( "press MainMenuScreen.OnResumeButtonTrigger" );
			// The resume screen lists the saved game, and its play button loads it.
			frontend.Execute( "press ResumeGameScreenGameInfo.OnPlayGameTriggered" );
			// Up to 120 seconds until initialization is complete and the reload flag is cleared.
			EngineLoop.RunUntil( () => Game != null && Game.InitializationComplete && !Game.GameFlow.IsReloadingGame, 120f );
			Assert.Equal( 2, Game.GameData.GenerationLevel );
			// The hand and the credits are those held when the game was left.
			Assert.Equal( hand, Board( Human ).HandCards );
			Assert.Equal( credits, Board( Human ).ResourceBank[ EResourceType.MegaCredit ].Quantity );

			frontend.Execute( "press HUD_HamburgerButton.OnForfeit" );
			// A forfeit asks first; yes ends the game.
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			EngineLoop.RunUntil( () => Shown( "MainMenuScreen" ), 30f );
			// The forfeit deletes the save as well, so no local game remains.
			Assert.Empty( SaveGameManager.Instance.GetLocalGames() );
		}

		[ Fact ]
		public void SoloGame_StartsAlone_AndEndsAfterItsLastGeneration()
		{
			Frontend frontend = LaunchFast();
			frontend.Execute( "press MainMenuScreen.OnSoloButtonTrigger" );
			EngineLoop.RunUntil( () => Shown( "CorporationSelectionPopup" ), 60f );
			// A solo game runs its own state machine and variant.
			Assert.Equal( EStateMachine.Solo, Game.GameInfo.CurrentStateMachineID );
			Assert.Equal( EGameVariant.SoloMode, Game.GameInfo.GameVariantInfo.VariantType );
			// A solo game starts the player at a rating of 14.
			Assert.Equal( 14, Board( Human ).TerraformingRating );

			PlayHumanUntil( frontend, () => Shown( "ResultScreen" ) );
			// The game ends on the generation named by the solo state machine's last-turn
			// condition.
			Assert.Equal( GameManager.Instance.DataSet.StateMachineDataSet.Conditions.OfType< SoloLastTurnCondition >().Single().LastGenerationNumber, Game.GameData.GenerationLevel );
			// Solo means a single player.
			Assert.Single( Game.GameInfo.GetPlayersLocalIDs() );
		}

		[ Fact ]
		public void Draft_PicksOneCardATurn_PassesTheRestOn_AndOffersTheDraftedCardsToBuy()
		{
			// Draft on, one hard opponent.
			Frontend frontend = StartGame( true, 2 );
			var offers = new List< List< int > >();
			var picks = new List< int >();
			// The last card of a round is taken without asking.
			while ( picks.Count < 3 )
			{
				// Each pick waits for the draft's card selection.
				PlayHumanUntil( frontend, () => Phase == EStateMachine.DraftResearch && Shown( "CardSelectionScreen" ) );
				// The offered cards are read from the current DraftCardEvent, not from the screen.
				var draft = (DraftCardEvent)Game.GetEventProvider().CurrentEvent;
				List< int > offer = draft.AvailableCards.ToList();
				// The first card offered is always the one picked.
				int pick = offer.First();
				frontend.Execute( "press CardSelectionScreen.ToggleSelectedCard " + pick );
				frontend.Execute( "press CardSelectionScreen.OnConfirmSelected" );
				offers.Add( offer );
				picks.Add( pick );
			}
			PlayHumanUntil( frontend, () => Phase == EStateMachine.Research && Shown( "CardSelectionScreen" ) );

			// Each turn offers one card fewer, from the hand the other player passed on.
			Assert.Equal( new[] { 4, 3, 2 }, offers.Select( o => o.Count ) );
			// The second offer is the hand the AI passed on, sharing no card with the first.
			Assert.Empty( offers[ 0 ].Intersect( offers[ 1 ] ) );
			// Four cards to buy: the three picked and the last, taken without asking.
			Assert.Equal( 4, Board( Human ).AvailableCards.Count );
			// Subset checks that the three picks are among the four offered to buy.
			Assert.Subset( new HashSet< int >( Board( Human ).AvailableCards ), new HashSet< int >( picks ) );
		}

		[ Fact ]
		public void Terms_TheScreensName_ShowTheirTexts_TheLegalPages_AndTheDraftsKeep()
		{
			// Lists the shown screens and checks each term's localized text in the output.
			void ShowsTexts( Frontend aFrontend, params string[] aTerms )
			{
				// Cleared so that only this listing is searched.
				m_Out.GetStringBuilder().Clear();
				aFrontend.Execute( "screens" );
				foreach ( string term in aTerms )
				{
					Assert.Contains( LorvaTor.Localization.LocalizationInterface.GetLocalizedText( term ), m_Out.ToString() );
					// The raw key must not appear either: a text left as its term would show the
					// key.
					Assert.DoesNotContain( term, m_Out.ToString() );
				}
			}
			Frontend frontend = StartGame( true, 2 );
			PlayHumanUntil( frontend, () => Phase == EStateMachine.DraftResearch && Shown( "CardSelectionScreen" ) );
			// The draft screen's Keep text.
			ShowsTexts( frontend, "Menus/Keep" );

			// A fresh boot, straight to the options' legal pages.
			Boot.Relaunch();
			frontend = new Frontend( m_Out );
			frontend.RunBoot();
			frontend.Execute( "press MainMenuScreen.OnOptionButtonTrigger" );
			frontend.Execute( "press OptionScreen.OnLegalButtonTriggered" );
			// Texts from both the privacy and the terms pages.
			ShowsTexts( frontend, "Legal/PP_01", "Legal/TOS_04" );
		}

		[ Fact ]
		public void StandardProject_IsBoughtFromTheActionPopup_AndSoldCardsPayTheirPrice()
		{
			Frontend frontend = StartGame( 0 );
			PlayHumanUntil( frontend, () => HumanToAct );
			TM_PlayerResourceDataBank bank = Board( Human ).ResourceBank;
			int credits = bank[ EResourceType.MegaCredit ].Quantity;
			int energy = bank[ EResourceType.Energy ].ProductionQuantity;
			// The standard projects open in the action popup.
			frontend.Execute( "press StandardProject.OnClick" );
			Use( frontend, "PowerPlant" );
			// The power plant raises the energy production by one.
			PlayHumanUntil( frontend, () => bank[ EResourceType.Energy ].ProductionQuantity == energy + 1 );
			// The price is read from the data set rather than written in the test.
			int price = GameManager.Instance.DataSet.StandardProjectDataSet.GetStandardProjectDataInfoByType( EStandardProject.PowerPlant ).Price;
			Assert.Equal( credits - price, bank[ EResourceType.MegaCredit ].Quantity );

			// The human's next turn.
			PlayHumanUntil( frontend, () => HumanToAct );
			credits = bank[ EResourceType.MegaCredit ].Quantity;
			List< int > sold = Board( Human ).HandCards.Take( 2 ).ToList();
			// At least two cards are needed in the hand for the sale.
			Assert.Equal( 2, sold.Count );
			frontend.Execute( "press StandardProject.OnClick" );
			Use( frontend, "SellPatents" );
			sold.ForEach( id => frontend.Execute( "press SellPatentPopupScreen.ToggleSelectedCard " + id ) );
			frontend.Execute( "press SellPatentPopupScreen.OnSellButtonTriggered" );
			// Waits until neither sold card is in the hand.
			PlayHumanUntil( frontend, () => !sold.Intersect( Board( Human ).HandCards ).Any() );
			// Each card sells for SellPatentCost: two cards at 1 each add 2.
			Assert.Equal( credits + sold.Count * Game.GameData.SellPatentCost, bank[ EResourceType.MegaCredit ].Quantity );
		}

		[ Fact ]
		public void Tile_IsPlacedByATapOnALegalTile_AndATapOnAnotherIsRefused()
		{
			Frontend frontend = StartGame( 0 );
			PlayHumanUntil( frontend, () => HumanToAct );
			int oxygen = Game.GameData.OxygenLevel.Value;
			frontend.Execute( "press StandardProject.OnClick" );
			// The greenery project highlights the tiles its rules allow.
			Use( frontend, "Greenery" );
			HexagonalBoardTile[] tiles = UnityEngine.Object.FindObjectsOfType< HexagonalBoardTile >();
			// A tile not highlighted is one the rules refuse.
			HexagonalBoardTile illegal = tiles.First( t => !t.IsHighlighted() );
			HexagonalBoardTile legal = tiles.First( t => t.IsHighlighted() );

			frontend.Execute( "tap " + illegal.BoardTileID );
			// The refused tap places nothing and leaves the oxygen as it was.
			Assert.Null( Game.GameData.BoardData.GetGridElementByID( illegal.BoardTileID ).PlacedTile );
			Assert.Equal( oxygen, Game.GameData.OxygenLevel.Value );

			frontend.Execute( "tap " + legal.BoardTileID );
			// The greenery raises the oxygen by one step.
			PlayHumanUntil( frontend, () => Game.GameData.OxygenLevel.Value == oxygen + 1 );
			TM_GridTileData placed = Game.GameData.BoardData.GetGridElementByID( legal.BoardTileID ).PlacedTile;
			Assert.Equal( EGridTileType.Greenery, placed.TileType );
			// The placed tile belongs to the human.
			Assert.Equal( Human, placed.OwnerID );
		}

		[ Fact ]
		public void Heat_IsConvertedToTemperature_AndPlantsToAGreenery()
		{
			Frontend frontend = StartGame( 0 );
			PlayHumanUntil( frontend, () => HumanToAct );
			// Enough of both to convert (the game would end before a passing human saves them).
			TM_PlayerResourceDataBank bank = Board( Human ).ResourceBank;
			// Exactly one conversion's worth of heat and of plants.
			bank[ EResourceType.Heat ].SetQuantityValue( Game.GetPlayerConversionCost( Human, EResourceType.Heat ) );
			bank[ EResourceType.Plant ].SetQuantityValue( Game.GetPlayerConversionCost( Human, EResourceType.Plant ) );
			// The plant conversion waits for the human's turn as well as for enough plants.
			Func< EResourceType, bool > canConvert = type => HumanToAct && bank[ type ].Quantity >= Game.GetPlayerConversionCost( Human, type );
			int heat = bank[ EResourceType.Heat ].Quantity;
			int temperature = Game.GameData.TemperatureLevel.Value;
			int rating = Board( Human ).TerraformingRating;
			frontend.Execute( "press HUD_PlayerTray.OnHeatConversion" );
			// The conversion asks first; yes converts.
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			PlayHumanUntil( frontend, () => Game.GameData.TemperatureLevel.Value > temperature );
			// The cost is taken from the heat.
			Assert.Equal( heat - Game.GetPlayerConversionCost( Human, EResourceType.Heat ), bank[ EResourceType.Heat ].Quantity );
			// A temperature step gives one rating point.
			Assert.Equal( rating + 1, Board( Human ).TerraformingRating );

			PlayHumanUntil( frontend, () => canConvert( EResourceType.Plant ) );
			int plants = bank[ EResourceType.Plant ].Quantity;
			frontend.Execute( "press HUD_PlayerTray.OnPlantConversion" );
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			// The plant conversion asks for a greenery tile, and the first highlighted one is
			// tapped.
			HexagonalBoardTile tile = UnityEngine.Object.FindObjectsOfType< HexagonalBoardTile >().First( t => t.IsHighlighted() );
			frontend.Execute( "tap " + tile.BoardTileID );
			PlayHumanUntil( frontend, () => Game.GameData.BoardData.GetGridElementByID( tile.BoardTileID ).PlacedTile != null );
			Assert.Equal( EGridTileType.Greenery, Game.GameData.BoardData.GetGridElementByID( tile.BoardTileID ).PlacedTile.TileType );
			Assert.Equal( plants - Game.GetPlayerConversionCost( Human, EResourceType.Plant ), bank[ EResourceType.Plant ].Quantity );
		}

		[ Fact ]
		public void Milestone_IsClaimedOnceMet_AndAnAwardIsFunded()
		{
			Frontend frontend = StartGame( 0 );
			// The corporation is chosen here rather than by PlayHumanUntil, so that every starting
			// card can be bought.
			ChooseCorporation( frontend );
			// Every starting card toggled on: the largest hand the set-up allows.
			Board( Human ).AvailableCards.ToList().ForEach( id => frontend.Execute( "press CardSelectionScreen.ToggleSelectedCard " + id ) );
			ConfirmCards( frontend );
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			PlayHumanUntil( frontend, () => HumanToAct );
			TM_PlayerResourceDataBank bank = Board( Human ).ResourceBank;
			int credits = bank[ EResourceType.MegaCredit ].Quantity;

			// The planner milestone asks for more cards in hand than the human holds: not offered.
			Assert.True( Board( Human ).HandCards.Count < 14 );
			frontend.Execute( "press Milestone.OnClick" );
			// The planner is offered while its use button is active in the hierarchy, read through
			// the private UseButton field.
			Func< bool > plannerOffered = () => ( (UnityEngine.UI.Button)GameTypes.GetValue( UnityEngine.Object.FindObjectsOfType< MilestoneElement >().Single( m => m.name == "Planner" ), "UseButton" ) ).gameObject.activeInHierarchy;
			Assert.False( plannerOffered() );

			// The back key closes the popup as its close button does (the panel's close clip hides it).
			frontend.Execute( "key Escape" );
			// The popup closes on the back key.
			Assert.False( Shown( "ActionPopup" ) );
			frontend.Execute( "press Award.OnClick" );
			Use( frontend, "Landlord" );
			// GetAchievements holds null for each award not yet funded; the first non-null entry
			// is the funded one, a pair of award and player.
			PlayHumanUntil( frontend, () => Game.GameData.AwardsData.GetAchievements().Any( a => a != null ) );
			var funded = Game.GameData.AwardsData.GetAchievements().First( a => a != null );
			Assert.Equal( EAwardType.Landlord, funded.Item1 );
			Assert.Equal( Human, funded.Item2 );
			// The first award funded costs AwardCosts[0].
			Assert.Equal( credits - GameManager.Instance.DataSet.AchievementsDataInfo.AwardCosts[ 0 ], bank[ EResourceType.MegaCredit ].Quantity );

			// Four research cards more make the planner's hand: claimed.
			PlayHumanUntil( frontend, () => Phase == EStateMachine.Research && Shown( "CardSelectionScreen" ) );
			// Every research card bought, so the hand reaches 14 at least.
			Board( Human ).AvailableCards.ToList().ForEach( id => frontend.Execute( "press CardSelectionScreen.ToggleSelectedCard " + id ) );
			ConfirmCards( frontend );
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			PlayHumanUntil( frontend, () => HumanToAct );
			Assert.True( Board( Human ).HandCards.Count >= 14 );
			credits = bank[ EResourceType.MegaCredit ].Quantity;
			frontend.Execute( "press Milestone.OnClick" );
			// Now the planner's use button is active.
			Assert.True( plannerOffered() );
			Use( frontend, "Planner" );
			PlayHumanUntil( frontend, () => Game.GameData.MilestonesData.GetAchievements().Any( a => a != null ) );
			var claimed = Game.GameData.MilestonesData.GetAchievements().First( a => a != null );
			Assert.Equal( EMilestoneType.Planner, claimed.Item1 );
			Assert.Equal( Human, claimed.Item2 );
			// The first milestone claimed costs MilestoneCosts[0].
			Assert.Equal( credits - GameManager.Instance.DataSet.AchievementsDataInfo.MilestoneCosts[ 0 ], bank[ EResourceType.MegaCredit ].Quantity );
		}

		[ Fact ]
		public void Card_IsPlayedFromTheHand_PaidWithSteel_PlacesItsTile_AndIsRefusedWithoutItsRequirement()
		{
			Frontend frontend = StartGame( 0 );
			PlayHumanUntil( frontend, () => HumanToAct );
			TM_PlayerResourceDataBank bank = Board( Human ).ResourceBank;
			// 100 credits, 4 steel and cards 50, 185, 11 and 1 in the hand.
			Deal( 100, 4, 50, 185, 11, 1 );

			// A building card, two steel of its cost paid at two credits each.
			int steelProduction = bank[ EResourceType.Steel ].ProductionQuantity;
			// Two steel are put on card 50.
			PlayCard( frontend, 50, 2 );
			PlayHumanUntil( frontend, () => Board( Human ).UsedCards.Contains( 50 ) && HumanToAct );
			// Card 50 costs 8; two steel at 2 each pay 4, leaving 100 - 4 = 96 credits.
			Assert.Equal( 100 - ( 8 - 2 * 2 ), bank[ EResourceType.MegaCredit ].Quantity );
			// 4 - 2 = 2 steel are left.
			Assert.Equal( 2, bank[ EResourceType.Steel ].Quantity );
			// Card 50 raises the steel production by one.
			Assert.Equal( steelProduction + 1, bank[ EResourceType.Steel ].ProductionQuantity );

			// The copy of a building card's production, chosen among the played cards.
			PlayCard( frontend, 185 );
			// Card 185 copies card 50's production: one more steel production.
			Answer( frontend, "CopyProductionScreen", "press CopyProductionElement[CardID=50].OnClick", "press CopyProductionScreen.OnConfirmClick" );
			PlayHumanUntil( frontend, () => bank[ EResourceType.Steel ].ProductionQuantity == steelProduction + 2 );
			// Two actions used, so the turn ends.
			EndTurn( frontend );

			// An ocean, placed on the tile tapped among those the rules allow.
			int oceans = Game.GameData.OceanLevel.Value;
			PlayCard( frontend, 11 );
			// Waits until the ocean's tiles are highlighted.
			EngineLoop.RunUntil( () => UnityEngine.Object.FindObjectsOfType< HexagonalBoardTile >().Any( t => t.IsHighlighted() ), 30f );
			HexagonalBoardTile tile = UnityEngine.Object.FindObjectsOfType< HexagonalBoardTile >().First( t => t.IsHighlighted() );
			frontend.Execute( "tap " + tile.BoardTileID );
			PlayHumanUntil( frontend, () => Game.GameData.OceanLevel.Value == oceans + 1 );
			Assert.Equal( EGridTileType.Ocean, Game.GameData.BoardData.GetGridElementByID( tile.BoardTileID ).PlacedTile.TileType );

			// Two science tags asked, none held: refused, the card stays in the hand.
			PlayCard( frontend, 1 );
			// Card 1 asks for two science tags; the refusal's notice is dismissed with OK.
			frontend.Execute( "press GenericPopup.DefaultOkButton" );
			// The hand view stays open after the refusal.
			Assert.True( Shown( "ExpandPlayerCardsScreen" ) );
			Assert.Contains( 1, Board( Human ).HandCards );
			Assert.DoesNotContain( 1, Board( Human ).UsedCards );
		}

		[ Fact ]
		public void CardEffects_AskTheirChoices_StealChooseDrawDiscardAndConvert()
		{
			Frontend frontend = StartGame( 0 );
			PlayHumanUntil( frontend, () => HumanToAct );
			TM_PlayerResourceDataBank bank = Board( Human ).ResourceBank;
			// Single: exactly one opponent in this game.
			int opponent = Game.GameInfo.GetPlayersLocalIDs().Single( id => id != Human );
			TM_PlayerResourceDataBank theirs = Board( opponent ).ResourceBank;
			// Cards 49, 33, 5, 32 and 73 with 100 credits and no steel.
			Deal( 100, 0, 49, 33, 5, 32, 73 );

			// A steel production taken from the chosen opponent, and kept.
			int steel = bank[ EResourceType.Steel ].ProductionQuantity;
			int theirSteel = theirs[ EResourceType.Steel ].ProductionQuantity;
			PlayCard( frontend, 49 );
			Answer( frontend, "StealResourceScreen", "press PlayerResourceElement.OnClick", "press StealResourceScreen.Confirm" );
			PlayHumanUntil( frontend, () => bank[ EResourceType.Steel ].ProductionQuantity == steel + 1 );
			// The steel production moved from the opponent to the human.
			Assert.Equal( theirSteel - 1, theirs[ EResourceType.Steel ].ProductionQuantity );

			// The second of two gains chosen on the card: five heat.
			int heat = bank[ EResourceType.Heat ].Quantity;
			int plants = bank[ EResourceType.Plant ].Quantity;
			PlayCard( frontend, 33 );
			// Index 1 is the second choice; the plants unchanged show the first was not taken.
			Answer( frontend, "ChooseCardActionCardScreen", "press CardActionChoice[Index=1].OnClick", "press CardActionChoiceController.OnConfirm" );
			PlayHumanUntil( frontend, () => bank[ EResourceType.Heat ].Quantity == heat + 5 );
			Assert.Equal( plants, bank[ EResourceType.Plant ].Quantity );
			EndTurn( frontend );

			// One of three cards drawn, bought; then one hand card discarded for five credits.
			PlayCard( frontend, 5 );
			// No commands: the drawn cards are read from the screen first.
			Answer( frontend, "CardSelectionScreen" );
			List< int > drawn = Frontend.ShownScreens().OfType< CardSelectionScreen >().Single().GetComponentsInChildren< CardPreview >().Select( c => c.CardId ).ToList();
			// Card 5 draws three cards.
			Assert.Equal( 3, drawn.Count );
			frontend.Execute( "press CardSelectionScreen.ToggleSelectedCard " + drawn[ 0 ] );
			ConfirmCards( frontend );
			PlayHumanUntil( frontend, () => Board( Human ).HandCards.Contains( drawn[ 0 ] ) && HumanToAct );
			// The two cards not bought do not reach the hand.
			Assert.Empty( drawn.Skip( 1 ).Intersect( Board( Human ).HandCards ) );
			int credits = bank[ EResourceType.MegaCredit ].Quantity;
			PlayCard( frontend, 32 );
			Answer( frontend, "SellPatentPopupScreen", "press SellPatentPopupScreen.ToggleSelectedCard " + drawn[ 0 ], "press SellPatentPopupScreen.OnSellButtonTriggered" );
			PlayHumanUntil( frontend, () => !Board( Human ).HandCards.Contains( drawn[ 0 ] ) && HumanToAct );
			// Card 32 costs 3 and the discarded card pays 5: credits - 3 + 5, a gain of 2.
			Assert.Equal( credits - 3 + 5, bank[ EResourceType.MegaCredit ].Quantity );
			EndTurn( frontend );

			// The heat production turned into energy production, one unit chosen.
			int heatProduction = bank[ EResourceType.Heat ].ProductionQuantity;
			int energyProduction = bank[ EResourceType.Energy ].ProductionQuantity;
			PlayCard( frontend, 73 );
			// One increment converts one unit of heat production into energy production.
			Answer( frontend, "ChooseResourceToConvertCardScreen", "press ResourceConversionController.IncrementAmount", "press ResourceConversionController.OnConfirm" );
			PlayHumanUntil( frontend, () => bank[ EResourceType.Energy ].ProductionQuantity == energyProduction + 1 );
			Assert.Equal( heatProduction - 1, bank[ EResourceType.Heat ].ProductionQuantity );
		}

		[ Fact ]
		public void BlueCardAction_IsUsedOnceAGeneration_AndItsCardHoldsTheResourcesAdded()
		{
			Frontend frontend = StartGame( 0 );
			PlayHumanUntil( frontend, () => HumanToAct );
			// Cards 16 and 36 with 100 credits.
			Deal( 100, 0, 16, 36 );
			PlayCard( frontend, 16 );
			PlayHumanUntil( frontend, () => Board( Human ).UsedCards.Contains( 16 ) );
			EndTurn( frontend );
			// Item2 of card 16's entry is the number of resources on it.
			Func< int > microbes = () => Board( Human ).ResourcesOnCards[ 16 ].Item2;
			Func< bool > offered = () =>
			{
				// Opens the card actions popup, reads whether card 16's action button is active
				// and closes the popup again, so each call starts from a closed popup.
				frontend.Execute( "press HUD_TogglePopupButton[ScreenType=CardActionsPopup].OnClick" );
				var element = UnityEngine.Object.FindObjectsOfType< CardActionElement >().Single( e => e.CardId == 16 );
				bool active = ( (UnityEngine.UI.Button)GameTypes.GetValue( element, "m_ActiveButton" ) ).gameObject.activeSelf;
				frontend.Execute( "press CardActionsPopup.OnCloseButtonClick" );
				return active;
			};

			// The card's action adds a microbe to it.
			Assert.True( offered() );
			frontend.Execute( "press HUD_TogglePopupButton[ScreenType=CardActionsPopup].OnClick" );
			frontend.Execute( "press CardActionElement[CardId=16].OnActionButtonTriggered" );
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			Answer( frontend, "PlayerCardResourceScreen", "press PlayerCardResourceScreen.Confirm" );
			// One microbe on the card and the human to act again.
			PlayHumanUntil( frontend, () => microbes() == 1 && HumanToAct );
			// Used this generation, so the action is no longer offered.
			Assert.False( offered() );

			// An event adds two microbes to the card chosen among those holding microbes.
			PlayCard( frontend, 36 );
			// Card 36 adds two microbes to card 16: 1 + 2 = 3.
			Answer( frontend, "PlayerCardResourceScreen", "press CardResourceElement[CardID=16].OnClick", "press PlayerCardResourceScreen.Confirm" );
			PlayHumanUntil( frontend, () => microbes() == 3 );

			// The action is offered again the next generation.
			int generation = Game.GameData.GenerationLevel;
			PlayHumanUntil( frontend, () => Game.GameData.GenerationLevel > generation && HumanToAct );
			// A new generation offers the action again.
			Assert.True( offered() );
		}

		[ Fact ]
		public void InGameViews_ShowTheHandSorted_ThePlayedCards_TheCorporation_ThePopups_TheLog_AndTooltips()
		{
			Frontend frontend = StartGame( 0 );
			PlayHumanUntil( frontend, () => HumanToAct );
			Deal( 100, 0, 16, 50 );
			PlayCard( frontend, 16 );
			PlayCard( frontend, 50 );
			PlayHumanUntil( frontend, () => Board( Human ).UsedCards.Contains( 50 ) && HumanToAct );
			// The card ids of the previews under the named screen.
			Func< string, List< int > > shownCards = screen => Frontend.ShownScreens().Single( s => s.GetType().Name == screen ).GetComponentsInChildren< BaseCardPreview >().Select( c => c.CardId ).ToList();
			// The costs of those cards, in the order shown.
			Func< List< int >, List< int > > costs = cards => cards.Select( id => GameManager.Instance.DataSet.CardDataSet.GetCardById( id ).Cost ).ToList();

			// The hand, sorted by cost one way, then the other.
			frontend.Execute( "press HUD_PlayerTray.OpenPlayerDeckView" );
			// The first sort press orders the hand by cost, highest first.
			frontend.Execute( "press ViewPlayerCardsScreen.SortCardsByCost" );
			List< int > sorted = costs( shownCards( "ViewPlayerCardsScreen" ) );
			Assert.Equal( sorted.OrderByDescending( c => c ), sorted );
			frontend.Execute( "press ViewPlayerCardsScreen.SortCardsByCost" );
			// The second press reverses that order.
			Assert.Equal( Enumerable.Reverse( sorted ), costs( shownCards( "ViewPlayerCardsScreen" ) ) );

			// A big card of the hand: its effects' tooltip shows once they are pointed at, and a touch hides it.
			frontend.Execute( "press CardPreview.CloseViewCards" );
			// The tooltip counts as shown while its panel is active in the hierarchy.
			Func< bool > effectsTooltip = () => UnityEngine.Object.FindObjectsOfType< TooltipTrigger >().Any( t => t.name == "m_EffectsPanel" && t.TooltipPanel.activeInHierarchy );
			Assert.False( effectsTooltip() );
			frontend.Execute( "press m_EffectsPanel.OnPointerEnter" );
			Assert.True( effectsTooltip() );
			// A tap on a board tile hides the tooltip.
			frontend.Execute( "tap " + UnityEngine.Object.FindObjectsOfType< HexagonalBoardTile >().First().BoardTileID );
			Assert.False( effectsTooltip() );
			// Escape closes the big card.
			frontend.Execute( "key Escape" );

			// The played cards, the corporation, the tray's popups.
			frontend.Execute( "press HUD_PlayerTray.OpenPlayerUsedCardsView" );
			// The played cards 16 and 50, compared sorted.
			Assert.Equal( new[] { 16, 50 }, shownCards( "ViewPlayerCardsScreen" ).OrderBy( id => id ) );
			frontend.Execute( "press ViewPlayerCardsScreen.CloseScreen" );
			frontend.Execute( "press HUD_PlayerTray.OpenPlayerCorporationView" );
			Assert.Equal( Board( Human ).Corporation, Frontend.ShownScreens().OfType< ViewCorporationCardScreen >().Single().GetComponentInChildren< CorporationCard >().CorporationType );
			frontend.Execute( "press ViewCorporationCardScreen.CloseScreen" );
			// Each tray popup opens in turn, none closed in between.
			foreach ( string popup in new[] { "CardTagsPopup", "CardVictoryPointsPopup", "CardActionsPopup", "CardEffectsPopup", "CardResourcesPopup" } )
			{
				frontend.Execute( "press HUD_TogglePopupButton[ScreenType=" + popup + "].OnClick" );
				Assert.True( Shown( popup ), popup );
			}
			// Card 16, holding a resource, shows in the resources popup.
			Assert.Contains( 16, UnityEngine.Object.FindObjectsOfType< CardResourceElement >().Select( e => e.CardID ) );
			// A second press on the resources toggle closes it.
			frontend.Execute( "press HUD_TogglePopupButton[ScreenType=CardResourcesPopup].OnClick" );

			// A card of the log, and a resource's tooltip.
			frontend.Execute( "press HUD_PlayerLogger.OnLoggerButtonPressed true" );
			// The log's line of the human's blue card, touched.
			UnityEngine.Object.FindObjectsOfType< PlayerLoggerActionPlayed >().First( line => line.GameActionEvent.Cards.Contains( 16 ) ).Button.OnPointerClick( null );
			// The log's card screen shows card 16 alone.
			Assert.Equal( 16, shownCards( "ShowPlayerLogCardScreen" ).Single() );
			frontend.Execute( "press ShowPlayerLogCardScreen.HideScreen" );
			frontend.Execute( "press HUD_PlayerLogger.OnLoggerButtonPressed false" );
			frontend.Execute( "press MegaCredit.OnPointerEnter" );
			TooltipTrigger tooltip = UnityEngine.Object.FindObjectsOfType< TooltipTrigger >().First( t => t.name == "MegaCredit" );
			// The resource tooltip shows after a delay, so up to 5 seconds are run.
			EngineLoop.RunUntil( () => tooltip.TooltipPanel.activeInHierarchy, 5f );
			Assert.True( tooltip.TooltipPanel.activeInHierarchy );

			// The opponent's card as it is played.
			EndTurn( frontend );
			// The human's next turn is passed at once.
			frontend.Execute( "press HUD_EndTurnPanel.OnEndTurnSelected" );
			// A card played from the hand (an action of a played blue card shows in another preview; a
			// card a blue card's action reveals from the deck is not played).
			PlayHumanUntil( frontend, () => Frontend.ShownScreens().Any( screen => screen.GetType().Name == "ShowOpponentCardScreen"
				&& screen.GetComponentsInChildren< BaseCardPreview >().Any( c => Board( Game.GameInfo.CurrentPlayerLocalId ).HandCards.Contains( c.CardId ) ) ) );
			// The player whose card is shown is the current player.
			int opponent = Game.GameInfo.CurrentPlayerLocalId;
			int played = shownCards( "ShowOpponentCardScreen" ).Single();
			// The shown card ends among that player's played cards.
			PlayHumanUntil( frontend, () => Board( opponent ).UsedCards.Contains( played ) );
		}

		[ Fact ]
		public void PassAndPlay_TwoHumansShareTheDevice_PassedToTheNextBeforeEachTurn()
		{
			Frontend frontend = LaunchFast();
			// A local game with the draft off and a second human seat instead of an AI.
			foreach ( string command in new[] { "press MainMenuScreen.OnLocalButtonTrigger", "press GameSettingsPanel.OnNextRules", "press GameSettingsPanel.OnToggleDraft",
				"press GameCreationScreen.AddPlayerClick", "press GameCreationScreen.AddHumanClick", "press GameCreationScreen.CreateGame" } )
			{
				frontend.Execute( command );
			}
			EngineLoop.RunUntil( () => Shown( "CorporationSelectionPopup" ), 60f );
			// Two humans give the pass and play state machine.
			Assert.Equal( EStateMachine.PassAndPlayStandard, Game.GameInfo.CurrentStateMachineID );
			// Reads the generic popup's private Message text.
			Func< string > message = () => ( (TMPro.TMP_Text)GameTypes.GetValue( Frontend.ShownScreens().OfType< LorvaTor.ScreenModule.GenericPopup >().Single(), "Message" ) ).text;
			// A player's colour name, as the hand-over message names it.
			Func< int, string > colour = id => GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition( Board( id ).PlayerColor ).GetLocalizedName( true );

			// The first human sets up; the second is asked to take the device before choosing.
			int first = Game.GameInfo.CurrentPlayerLocalId;
			int second = Game.GameInfo.GetPlayersLocalIDs().Single( id => id != first );
			frontend.Execute( "press CorporationCard.SelectCorporation" );
			frontend.Execute( "press CardSelectionScreen.OnConfirmSelected" );
			EngineLoop.RunUntil( () => Shown( "GenericPopup" ), 30f );
			// The message names the second player's colour, and the corporation choice waits
			// behind it.
			Assert.Contains( colour( second ), message() );
			Assert.False( Shown( "CorporationSelectionPopup" ) );
			frontend.Execute( "press GenericPopup.DefaultOkButton" );
			EngineLoop.RunUntil( () => Shown( "CorporationSelectionPopup" ), 30f );
			Assert.Equal( second, Game.GameInfo.CurrentPlayerLocalId );
			frontend.Execute( "press CorporationCard.SelectCorporation" );
			frontend.Execute( "press CardSelectionScreen.OnConfirmSelected" );

			// In the actions, a pass hands the device over: the game waits for it to be taken.
			Func< bool > asked = () => Phase == EStateMachine.Action && UnityEngine.Object.FindObjectOfType< HUD_EndTurnPanel >() != null && !Shown( "GenericPopup" );
			// Each hand-over popup is acknowledged until a player is asked for an action with no
			// popup shown.
			while ( !asked() )
			{
				EngineLoop.RunUntil( () => asked() || Shown( "GenericPopup" ), 30f );
				if ( Shown( "GenericPopup" ) )
				{
					frontend.Execute( "press GenericPopup.DefaultOkButton" );
				}
			}
			int player = Game.GameInfo.CurrentPlayerLocalId;
			frontend.Execute( "press HUD_EndTurnPanel.OnEndTurnSelected" );
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			EngineLoop.RunUntil( () => Shown( "GenericPopup" ), 30f );
			// With two ids the other is their sum less the current one: ids 1 and 2 with player 1
			// give 2.
			Assert.Contains( colour( first + second - player ), message() );
			// Five seconds later the turn has passed to the other player, but the popup still
			// waits for its OK.
			EngineLoop.RunSeconds( 5f );
			Assert.Equal( player, Game.GameInfo.GetPlayersLocalIDs().Single( id => id != Game.GameInfo.CurrentPlayerLocalId ) );
			Assert.True( Shown( "GenericPopup" ) );
			frontend.Execute( "press GenericPopup.DefaultOkButton" );
			EngineLoop.RunUntil( asked, 30f );
			Assert.True( asked() );
		}

		[ Fact ]
		public void CardCost_FallsByTheTagDiscountOfAPlayedCard_ThenBySteelTitaniumAndHeatAtTheirValues_NotBelowZero()
		{
			Frontend frontend = StartAsBeginner();
			Deal( 100, 0, 8, 10, 50 );
			// Card 10 costs 12 before any discount.
			Assert.Equal( 12, ActionCostEvaluator.GetCardCost( Human, 10 ) );
			PlayCard( frontend, 8 );
			PlayHumanUntil( frontend, () => Board( Human ).UsedCards.Contains( 8 ) );

			// Two credits off a space card, none off a building card.
			Assert.Equal( 10, ActionCostEvaluator.GetCardCost( Human, 10 ) );
			// Card 50, a building card, keeps its 8.
			Assert.Equal( 8, ActionCostEvaluator.GetCardCost( Human, 50 ) );
			// A titanium is worth three credits, a steel two, a heat one; paying beyond the cost leaves none to pay.
			Assert.Equal( 10 - 2 * 3, ActionCostEvaluator.GetCardCost( Human, 10, 0, 2, 0 ) );
			// The arguments after the card read as steel, titanium and heat: 3 steel and 1 heat
			// take 6 + 1 off 8, leaving 1.
			Assert.Equal( 8 - 3 * 2 - 1, ActionCostEvaluator.GetCardCost( Human, 50, 3, 0, 1 ) );
			// Five steel are worth 10 against a cost of 8, so the cost stops at 0.
			Assert.Equal( 0, ActionCostEvaluator.GetCardCost( Human, 50, 5, 0, 0 ) );
		}

		[ Fact ]
		public void CardRequirements_CountThePlayedTags_AndAGlobalParameterMinimumIsMetOnReachingIt()
		{
			Frontend frontend = StartAsBeginner();
			// Cards 1, 5 and 53 in the hand; card 21 is only read, never played.
			Deal( 100, 0, 1, 5, 53 );
			TM_CardData science = GameManager.Instance.DataSet.CardDataSet.GetCardById( 1 );
			TM_CardData warm = GameManager.Instance.DataSet.CardDataSet.GetCardById( 21 );

			// Two science tags asked: none, one, then two played.
			Assert.False( science.HasRequirement() );
			// Card 5 gives one science tag, still short of two.
			PlayCard( frontend, 5 );
			PlayHumanUntil( frontend, () => Board( Human ).UsedCards.Contains( 5 ) && HumanToAct );
			Assert.False( science.HasRequirement() );
			PlayCard( frontend, 53 );
			PlayHumanUntil( frontend, () => Board( Human ).UsedCards.Contains( 53 ) );
			// Card 53 brings the second science tag.
			Assert.True( science.HasRequirement() );
			EndTurn( frontend );

			// At least -6 degrees asked: refused a step short of it, met on it (a step is 2 degrees).
			while ( Game.GameData.TemperatureLevel.Value < -6 )
			{
				// Refused at each step below -6.
				Assert.False( warm.HasRequirement() );
				int temperature = Game.GameData.TemperatureLevel.Value;
				PlayHumanUntil( frontend, () => HumanToAct );
				frontend.Execute( "press StandardProject.OnClick" );
				// The asteroid raises the temperature one step.
				Use( frontend, "Asteroid" );
				PlayHumanUntil( frontend, () => Game.GameData.TemperatureLevel.Value > temperature );
			}
			// The steps land on -6 itself, not past it: from -8, one step of 2 degrees reaches -6.
			Assert.Equal( -6, Game.GameData.TemperatureLevel.Value );
			Assert.True( warm.HasRequirement() );
		}

		[ Fact ]
		public void TilePlacement_OceansOnTheirSlots_CitiesApartFromCities_GreeneriesNextToTheirOwner()
		{
			Frontend frontend = StartAsBeginner();
			// No cards dealt, only the credits for the city.
			Deal( 100, 0 );
			TM_GameBoardData board = Game.GameData.BoardData;
			// The placement rules as they apply to the human.
			var rules = new TilePlacementController( Human );
			// A slot's neighbours within a distance of 1.
			Func< TM_GridSlotTileData, IEnumerable< TM_GridSlotTileData > > around = slot => board.GetTileSlotsInRange( slot.TileID, 1, false );

			List< TM_GridSlotTileData > oceans = rules.GetTilesByRule( ETilePlacementRules.OceanRules, board );
			Assert.NotEmpty( oceans );
			Assert.All( oceans, slot => Assert.Equal( EGridTileType.Ocean, slot.TileType ) );
			// No city may be placed on an ocean slot.
			Assert.DoesNotContain( rules.GetTilesByRule( ETilePlacementRules.CityRules, board ), slot => slot.TileType == EGridTileType.Ocean );

			// A city by the standard project, on a tile tapped among those its rules allow.
			frontend.Execute( "press StandardProject.OnClick" );
			Use( frontend, "City" );
			HexagonalBoardTile tapped = UnityEngine.Object.FindObjectsOfType< HexagonalBoardTile >().First( t => t.IsHighlighted() );
			frontend.Execute( "tap " + tapped.BoardTileID );
			PlayHumanUntil( frontend, () => board.GetPlacedTiles( EGridTileType.City, Human ).Any() );
			// The human's one city.
			TM_GridSlotTileData city = board.GetPlacedTiles( EGridTileType.City, Human ).Single();

			// No other city next to it; greeneries only next to the player's own tile.
			List< TM_GridSlotTileData > cities = rules.GetTilesByRule( ETilePlacementRules.CityRules, board );
			Assert.NotEmpty( cities );
			// No slot allowed for a city neighbours the human's city.
			Assert.DoesNotContain( cities, slot => around( slot ).Any( near => near.TileID == city.TileID ) );
			List< TM_GridSlotTileData > greeneries = rules.GetTilesByRule( ETilePlacementRules.GreeneryRules, board );
			Assert.NotEmpty( greeneries );
			// Every slot allowed for a greenery neighbours the city, the human's only tile.
			Assert.All( greeneries, slot => Assert.Contains( around( slot ), near => near.TileID == city.TileID ) );
		}

		[ Fact ]
		public void Achievement_IsUnlockedInPlay_StoredInTheConfiguration_AndShownInItsPopup()
		{
			Frontend frontend = StartGame( 0 );
			PlayHumanUntil( frontend, () => HumanToAct );
			Assert.False( Unlocked( EAchievementList.ItsASteal ) );

			// A building card paid with steel alone: not a credit spent.
			Deal( 100, 4, 50 );
			// Four steel at 2 each pay all 8 of card 50's cost.
			PlayCard( frontend, 50, 4 );
			EngineLoop.RunUntil( () => Shown( "AchievementPopup" ), 30f );
			// Not a credit spent.
			Assert.Equal( 100, Board( Human ).ResourceBank[ EResourceType.MegaCredit ].Quantity );
			Assert.True( Unlocked( EAchievementList.ItsASteal ) );
			var popup = Frontend.ShownScreens().OfType< AchievementPopup >().Single();
			// The popup shows the achievement's title.
			Assert.Equal( AchievementManager.Instance.GetAchievementTitle( EAchievementList.ItsASteal ), ( (TMPro.TMP_Text)GameTypes.GetValue( popup, "AchievementTextTotal" ) ).text );
			// The configuration file itself is loaded, so the unlock was saved and not only held
			// in memory.
			var saved = MonoSingleton< SaveManager >.Instance.Load< BaseConfiguration >( "Configuration" ).AchievementProgression;
			Assert.True( saved.Single( a => a.AchievementID == EAchievementList.ItsASteal ).AchievementActivated );
			// The popup goes away by itself.
			EngineLoop.RunUntil( () => !Shown( "AchievementPopup" ), 30f );
			Assert.False( Shown( "AchievementPopup" ) );
		}

		[ Fact ]
		public void TutorialLesson_RunsItsStepsFromTheSelection_LocksTheOtherButtons_AndOffersTheNext()
		{
			Frontend frontend = LaunchFast();
			// Null while no tutorial or no step runs.
			Func< string > step = () => TM_TutorialManager.Instance.CurrentTMTutorial?.CurrentTMStep?.Name;
			frontend.Execute( "press MainMenuScreen.OnTutorialButtonTriggered" );
			// Lesson 0, the first.
			frontend.Execute( "press TutorialSelectionScreen.OnStartTutoClick 0" );
			EngineLoop.RunUntil( () => step() == "Lesson1.Welcome" && Game != null && Game.InitializationComplete, 60f );
			Assert.Equal( "Lesson1.Welcome", step() );
			Assert.Equal( LorvaTor.Localization.LocalizationInterface.GetLocalizedText( "Tutorial/Lesson1_Welcome" ),
				( (TMPro.TMP_Text)GameTypes.GetValue( UnityEngine.Object.FindObjectsOfType< TutorialPopup >().Single( p => p.gameObject.activeInHierarchy ), "m_TxtMessage" ) ).text );

			// The popup's OK moves on; passing is the one action left open.
			frontend.Execute( "press TutorialPopup.m_BtnOk" );
			// The pass step with the human to act.
			EngineLoop.RunUntil( () => step() == "Lesson1.Pass" && HumanToAct, 30f );
			var other = (UnityEngine.UI.Button)GameTypes.GetValue( UnityEngine.Object.FindObjectsOfType< HUD_TopActionButton >().First(), "ActionButton" );
			// Another action button stays locked.
			Assert.False( other.interactable );
			frontend.Execute( "press HUD_EndTurnPanel.OnEndTurnSelected" );
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			// The pass ends the lesson.
			EngineLoop.RunUntil( () => step() == "Lesson1.End", 30f );

			// The lesson done: its achievement, and the next lesson offered.
			frontend.Execute( "press TutorialPopup.m_BtnOk" );
			EngineLoop.RunUntil( () => Shown( "GenericPopup" ), 30f );
			// The lesson's achievement is unlocked.
			Assert.True( AchievementManager.Instance.IsAchievementActivated( EAchievementList.TutorialGameStructure ), "achievement" );
			// Yes to the next lesson.
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			EngineLoop.RunUntil( () => step() == "Lesson2.Welcome" && Game != null && Game.InitializationComplete, 60f );
			// Index 1, the second lesson.
			Assert.Equal( 1, TM_TutorialManager.Instance.CurrentTutorialIndex );
			// The loading screen fades out: the back button asks to skip the lesson.
			EngineLoop.RunUntil( () => !Shown( "LoadingScreen" ), 30f );
			frontend.Execute( "key Escape" );
			// The back key asks to skip the lesson, and the main menu is not shown yet.
			Assert.Equal( LorvaTor.Localization.LocalizationInterface.GetLocalizedText( "Menus/SkipTutorial" ), PopupText( "Message" ) );
			Assert.False( Shown( "MainMenuScreen" ) );
		}

		[ Fact ]
		public void TutorialOffer_AtTheFirstStart_StartsTheFirstLesson_WhichIsLeftOnConfirmation()
		{
			Boot.Relaunch();
			Frontend frontend = new Frontend( m_Out );
			frontend.RunBoot();
			// Yes to the tutorial offered at the first start.
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			EngineLoop.RunUntil( () => TM_TutorialManager.Instance.IsTutorialActive() && Game != null, 60f );
			Assert.Equal( 0, TM_TutorialManager.Instance.CurrentTutorialIndex );
			Assert.Equal( EStateMachine.Tutorial, Game.GameInfo.CurrentStateMachineID );

			// Leaving asks first; no keeps the lesson, yes ends it.
			EngineLoop.RunUntil( () => Game.InitializationComplete, 60f );
			frontend.Execute( "key Escape" );
			// Leaving asks first.
			Assert.True( Shown( "GenericPopup" ) );
			frontend.Execute( "press GenericPopup.DefaultNoButton" );
			// No keeps the lesson.
			Assert.True( TM_TutorialManager.Instance.IsTutorialActive() );
			frontend.Execute( "key Escape" );
			// Yes ends the lesson.
			frontend.Execute( "press GenericPopup.DefaultYesButton" );
			EngineLoop.RunUntil( () => Shown( "MainMenuScreen" ), 60f );
			Assert.False( TM_TutorialManager.Instance.IsTutorialActive() );
			// The lesson's game object is gone.
			Assert.Null( Game );
		}

		[ Fact ]
		public void Achievements_AtTheEndOfAHumansTurn_UnlockOnReachingTheirProduction()
		{
			Frontend frontend = StartGame( 0 );
			PlayHumanUntil( frontend, () => HumanToAct );
			TM_PlayerResourceDataBank bank = Board( Human ).ResourceBank;

			// A heat production of 9 is short of 10; the opponent's 10 counts for nothing.
			bank[ EResourceType.Heat ].SetProductionQuantityValue( 9 );
			int opponent = Game.GameInfo.GetPlayersLocalIDs().Single( id => id != Human );
			// The opponent's energy production of 10.
			Board( opponent ).ResourceBank[ EResourceType.Energy ].SetProductionQuantityValue( 10 );
			// The end of the human's turn checks the achievements.
			EndTurn( frontend );
			Assert.False( Unlocked( EAchievementList.Sojourner ) );
			Assert.False( Unlocked( EAchievementList.Beagle2 ) );

			bank[ EResourceType.Heat ].SetProductionQuantityValue( 10 );
			EndTurn( frontend );
			// A heat production of 10 unlocks Sojourner.
			Assert.True( Unlocked( EAchievementList.Sojourner ) );
			// The opponent's energy production does not unlock Beagle2.
			Assert.False( Unlocked( EAchievementList.Beagle2 ) );
		}

		[ Fact ]
		public void CardTestScenes_LayOutEveryCard_SmallAndBig_AndEveryCorporation()
		{
			Boot.Relaunch();
			Frontend frontend = new Frontend( m_Out );
			frontend.RunBoot();
			// The card test scene loads.
			Assert.True( TestScenes.Load( frontend, "TEST_Cards" ) );
			var cards = UnityEngine.Object.FindObjectOfType< TESTCardLoader >();
			List< int > deck = GameManager.Instance.DeckMap.GetCardDeckById( ECardDeckId.AllCardsDeck ).CardIds;
			// Every card of the full deck appears small, in the deck's order.
			Assert.Equal( deck, cards.ScrollContainer_Small.GetComponentsInChildren< CardPreview >().Select( c => c.CardId ) );
			// Eight small cards a row, two big ones.
			Assert.Equal( ( deck.Count + 7 ) / 8, cards.ScrollContainer_Small.childCount );
			// Rows of two round up: (n + 1) / 2, so 21 cards give 11 rows; the small rows use 8
			// the same way, 21 cards giving 3.
			Assert.Equal( ( deck.Count + 1 ) / 2, cards.ScrollContainer_Big.childCount );
			// The big cards are hidden until shown.
			Assert.False( cards.BigCardsContainer.activeSelf );
			frontend.Execute( "press TESTCardLoader.ShowBigCards" );
			Assert.True( cards.BigCardsContainer.activeSelf );
			Assert.False( cards.SmallCardsContainer.activeSelf );
			// Every card appears big as well, in the deck's order.
			Assert.Equal( deck, cards.ScrollContainer_Big.GetComponentsInChildren< BigCardPreview >().Select( c => c.CardId ) );

			Boot.Relaunch();
			frontend = new Frontend( m_Out );
			frontend.RunBoot();
			Assert.True( TestScenes.Load( frontend, "TEST_Corporations" ) );
			var corporations = UnityEngine.Object.FindObjectOfType< TESTCorporationsLoader >();
			// Every corporation of the data set appears, in the data set's order.
			Assert.Equal( GameManager.Instance.DataSet.CorporationDataSet.CorporationsDataInfo.Select( c => c.CorporationType ),
				corporations.ScrollContainerPrefab.GetComponentsInChildren< CorporationCard >().Select( c => c.CorporationType ) );
		}

		[ Fact ]
		public void DebugMenu_OfADebugBuild_SetsTheTimeScale_ItsCheatsChangeTheGame_ItsFreeCamMoves_AndItsConsoleReadsAField()
		{
			// Set before StartGame, so the boot builds the debug modules; reset in finally for the
			// other tests.
			Boot.DebugBuild = true;
			try
			{
				Frontend frontend = StartGame( 0 );
				PlayHumanUntil( frontend, () => HumanToAct );
				// The log viewer's module is a debug build's too.
				Assert.NotNull( UnityEngine.Object.FindObjectOfType< Reporter >() );
				frontend.Execute( "press DebugScreen.OnDebugButtonTriggered" );
				frontend.Execute( "press DebugTriggerElement[TitleText=Speed +].OnDebugElementTrigger" );
				// Speed + doubles the time scale from 1 to 2.
				Assert.Equal( 2f, Time.timeScale );
				frontend.Execute( "press DebugTriggerElement[TitleText=Speed Reset].OnDebugElementTrigger" );
				// Speed Reset sets it back to 1.
				Assert.Equal( 1f, Time.timeScale );

				// The gameplay page: a cheat with a parameter chosen from a list and one typed.
				frontend.Execute( "press DebugScreen.OnRightCategoryButtonTriggered" );
				int oxygen = Game.GameData.OxygenLevel.Value;
				frontend.Execute( "type DebugAutoDropdown[TitleText=Change Global Parameter].m_Dropdown OxygenLevel" );
				frontend.Execute( "type DebugAutoInputField[TitleText=Change Global Parameter].m_InputField 2" );
				frontend.Execute( "press DebugAutoElement[TitleText=Change Global Parameter].OnDebugElementTrigger" );
				// The oxygen raised by the 2 typed.
				Assert.Equal( oxygen + 2, Game.GameData.OxygenLevel.Value );
				// Each list found by its parameter's name: the opponent's plant production (not stock), and a science tag.
				int opponent = Game.GameInfo.GetPlayersLocalIDs().Single( id => id != Human );
				TM_PlayerProductionResourceData plants = Board( opponent ).ResourceBank[ EResourceType.Plant ];
				// The opponent's plant stock, plant production and science tags before the cheats.
				int stock = plants.Quantity, production = plants.ProductionQuantity, science = Board( opponent ).TagBank.GetTagQuantity( ETagType.Science );
				foreach ( string command in new[] { "type DebugAutoDropdown[TitleText=Add Resources].m_Dropdown " + opponent, "type DebugAutoDropdown[m_Text=aResourceType].m_Dropdown Plant",
					"type DebugAutoInputField[m_Text=aIsProduction].m_InputField true", "type DebugAutoInputField[m_Text=aAmount].m_InputField 2",
					"press DebugAutoElement[TitleText=Add Resources].OnDebugElementTrigger", "type DebugAutoDropdown[TitleText=Add Tag].m_Dropdown " + opponent,
					"type DebugAutoDropdown[m_Text=aTagType].m_Dropdown Science", "type DebugAutoInputField[TitleText=Add Tag].m_InputField 1", "press DebugAutoElement[TitleText=Add Tag].OnDebugElementTrigger" } )
				{
					frontend.Execute( command );
				}
				// The stock is unchanged, the production is up 2 and the science tags up 1.
				Assert.Equal( new[] { stock, production + 2, science + 1 }, new[] { plants.Quantity, plants.ProductionQuantity, Board( opponent ).TagBank.GetTagQuantity( ETagType.Science ) } );

				// The cards page deals a card to a player.
				frontend.Execute( "press DebugScreen.OnRightCategoryButtonTriggered" );
				// A card of the full deck that is not yet in the hand.
				int card = GameManager.Instance.DeckMap.GetCardDeckById( ECardDeckId.AllCardsDeck ).CardIds.First( c => !Board( Human ).HandCards.Contains( c ) );
				frontend.Execute( "type DebugAutoDropdown[TitleText=Add Card].m_Dropdown " + Human );
				frontend.Execute( "type DebugAutoInputField[TitleText=Add Card].m_InputField " + card );
				frontend.Execute( "press DebugAutoElement[TitleText=Add Card].OnDebugElementTrigger" );
				// The card is dealt to the human.
				Assert.Contains( card, Board( Human ).HandCards );

				// The free camera starts at the game's camera with the time frozen, and moves on its own.
				frontend.Execute( "press DebugScreen.OnLeftCategoryButtonTriggered" );
				// Two pages to the left of the cards page.
				frontend.Execute( "press DebugScreen.OnLeftCategoryButtonTriggered" );
				frontend.Execute( "press DebugTriggerElement[TitleText=StartFreeCam].OnDebugElementTrigger" );
				var freeCam = (Camera)GameTypes.GetValue( Frontend.ShownScreens().OfType< FreeCamScreen >().Single(), "m_FreeCam" );
				// The free camera freezes the time.
				Assert.Equal( 0f, Time.timeScale );
				Vector3 start = freeCam.transform.position;
				frontend.Execute( "press FreeCamScreen.MoveForward" );
				// A move forward changes the camera's position.
				Assert.NotEqual( start, freeCam.transform.position );
				// The readouts beside the frame rate: the memory, the cards left in the deck and discarded.
				Assert.Matches( "^[0-9]+ MB$", UnityEngine.Object.FindObjectOfType< LorvaTor.DebugModule.MemoryCounter >().GetComponent< UnityEngine.UI.Text >().text );
				Func< MonoBehaviour, string > readout = part => ( (TMPro.TMP_Text)GameTypes.GetValue( part, "m_Text" ) ).text;
				// The readout of the cards left in the deck.
				Assert.Equal( "Cards in deck : " + Game.GameData.ActionCardsDeck.Count, readout( UnityEngine.Object.FindObjectOfType< DebugRemaingCards >() ) );
				// The readout of the discarded cards.
				Assert.Equal( "Discarded cards : " + Game.GameData.DiscardedCards.Count, readout( UnityEngine.Object.FindObjectOfType< DebugDiscardedCards >() ) );

				// The reflection console reads a field of an object of the scene.
				frontend.Execute( "press DebugTriggerElement[TitleText=ShowConsole].OnDebugElementTrigger" );
				// Typed as the object's type, a dot and the field's name.
				frontend.Execute( "type ConsoleScreen.InputField DebugScreen.m_DebugIsActive" );
				frontend.Execute( "key Return" );
				var console = Frontend.ShownScreens().OfType< LorvaTor.Console.ConsoleScreen >().Single();
				// The output names the object and the field's value.
				Assert.Equal( "DebugScreen(Clone) : True", ( (UnityEngine.UI.Text)GameTypes.GetValue( console, "OutputText" ) ).text.Trim() );
			}
			finally
			{
				// Reset even when an assertion fails.
				Boot.DebugBuild = false;
			}
		}

		[ Fact ]
		public void DebugMenu_InitGamePage_StartsTheCustomGameItBuilt_EachCardGoingToOnePlayer()
		{
			Boot.DebugBuild = true;
			try
			{
				Frontend frontend = LaunchFast();
				frontend.Execute( "press DebugScreen.OnDebugButtonTriggered" );
				frontend.Execute( "press DebugScreen.OnLeftCategoryButtonTriggered" );
				// Two pages to the left: the page that builds a game.
				frontend.Execute( "press DebugScreen.OnLeftCategoryButtonTriggered" );
				// Helion is the corporation chosen.
				frontend.Execute( "type DebugAutoDropdown[TitleText=Add Player].m_Dropdown Helion" );
				frontend.Execute( "type DebugAutoInputField[m_Text=aTerraformingRating].m_InputField 25" );
				frontend.Execute( "type DebugAutoInputField[m_Text=aMegaCredits].m_InputField 60" );
				frontend.Execute( "type DebugAutoInputField[m_Text=aIsAI].m_InputField false" );
				// The human is added with a rating of 25 and 60 credits.
				frontend.Execute( "press DebugAutoElement[TitleText=Add Player].OnDebugElementTrigger" );
				frontend.Execute( "type DebugAutoInputField[m_Text=aIsAI].m_InputField true" );
				// The second player, with the same corporation and values, is an AI.
				frontend.Execute( "press DebugAutoElement[TitleText=Add Player].OnDebugElementTrigger" );
				// Card 1 to the human, then to the AI: the second add is skipped.
				frontend.Execute( "type DebugAutoInputField[m_Text=aCardId].m_InputField 1" );
				// Card 1 goes to player 1 and then to player 2.
				foreach ( string player in new[] { "1", "2" } )
				{
					frontend.Execute( "type DebugAutoInputField[m_Text=aPlayerID].m_InputField " + player );
					frontend.Execute( "press DebugAutoElement[TitleText=Add Card].OnDebugElementTrigger" );
				}
				frontend.Execute( "press DebugTriggerElement[TitleText=Start Game].OnDebugElementTrigger" );
				// The game is started and the debug menu closed.
				frontend.Execute( "press DebugScreen.OnDebugButtonTriggered" );
				PlayHumanUntil( frontend, () => HumanToAct );

				Assert.True( Game.GameInfo.IsCustomGame );
				Assert.IsType< TM_AIAgent >( Game.GameInfo.GetPlayerWithLocalId( 2 ).Agent );
				Assert.Equal( new[] { ECorporationType.Helion, ECorporationType.Helion }, new[] { Board( 1 ).Corporation, Board( 2 ).Corporation } );
				Assert.Equal( 25, Board( 1 ).TerraformingRating );
				Assert.Equal( 60, Board( 1 ).ResourceBank[ EResourceType.MegaCredit ].Quantity );
				Assert.Equal( new[] { 1 }, Board( 1 ).HandCards );
				// The second add of card 1 is skipped, so it stays only with player 1.
				Assert.DoesNotContain( 1, Board( 2 ).HandCards );
			}
			finally
			{
				// Reset even when an assertion fails.
				Boot.DebugBuild = false;
			}
		}
	}
}
