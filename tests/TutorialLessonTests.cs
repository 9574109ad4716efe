using System;
using System.IO;
using System.Linq;

using Host;
using LorvaTor;
using LorvaTor.AchievementModule;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 25: lessons 2 to 5, each from the selection screen to its end, the forced actions done as
	/// the steps ask and another choice refused while the step waits, each step's arrow shown alone.
	/// </summary>
	public class TutorialLessonTests : EngineTest
	{
		private readonly StringWriter m_Out = new StringWriter();

		private Frontend m_Frontend;

		private static TM_Game Game => GameManager.Instance.Game;

		private static string Step => TM_TutorialManager.Instance.CurrentTMTutorial?.CurrentTMStep?.Name;

		/// <summary>True while the human is asked to act (the end of turn button shows).</summary>
		private static bool HumanToAct => Game.GameInfo.CurrentPlayerLocalId == 1 && UnityEngine.Object.FindObjectOfType< HUD_EndTurnPanel >() != null;

		private static bool Shown( string aScreen ) => Frontend.ShownScreens().Any( s => s.GetType().Name == aScreen );

		/// <summary>The button a hand would use: shown and not locked (by itself or a group above it).</summary>
		private static bool Usable< T >( Func< T, bool > aWhich, string aButton ) where T : Component
		{
			var lButton = ( (Component)GameTypes.GetValue( UnityEngine.Object.FindObjectsOfType< T >().Single( aWhich ), aButton ) ).GetComponent< Button >();
			return lButton.gameObject.activeInHierarchy && lButton.IsInteractable();
		}

		/// <summary>Asserts the lessons' arrows shown are those (by their types).</summary>
		private static void Marked( params ETutorialArrow[] aArrows ) => Assert.Equal( aArrows, UnityEngine.Object.FindObjectsOfType< TutorialArrow >().Select( a => a.ArrowType ).ToArray() );

		private static int[] Highlighted => UnityEngine.Object.FindObjectsOfType< HexagonalBoardTile >().Where( t => t.IsHighlighted() ).Select( t => t.BoardTileID ).ToArray();

		private void Do( string aCommand ) => m_Frontend.Execute( aCommand );

		/// <summary>Boots with the fastest animations, starts the lesson from the selection screen and says OK to its welcome.</summary>
		private void StartLesson( int aLesson )
		{
			Boot.Relaunch();
			EngineLoop.FixedStep = 0.1f;
			m_Frontend = new Frontend( m_Out );
			m_Frontend.RunBoot();
			Do( "press GenericPopup.DefaultNoButton" );
			foreach ( string command in FastAnimations )
			{
				Do( command );
			}
			Do( "press MainMenuScreen.OnTutorialButtonTriggered" );
			Do( "press TutorialSelectionScreen.OnStartTutoClick " + ( aLesson - 1 ) );
			Until( "Lesson" + aLesson + ".Welcome", () => Game != null && Game.InitializationComplete );
			Do( "press TutorialPopup.m_BtnOk" );
		}

		/// <summary>Runs the game until the lesson is at that step (and the condition holds).</summary>
		private static void Until( string aStep, Func< bool > aAlso = null )
		{
			EngineLoop.RunUntil( () => Step == aStep && ( aAlso == null || aAlso() ), 300f );
			Assert.Equal( aStep, Step );
			Assert.True( aAlso == null || aAlso(), aStep + ": the game did not get there" );
		}

		/// <summary>The lesson's last OK: its achievement is unlocked as the next lesson is offered.</summary>
		private void Finish( EAchievementList aAchievement )
		{
			Do( "press TutorialPopup.m_BtnOk" );
			EngineLoop.RunUntil( () => Shown( "GenericPopup" ), 30f );
			Assert.True( Shown( "GenericPopup" ) );
			Assert.True( AchievementManager.Instance.IsAchievementActivated( aAchievement ), "achievement" );
		}

		/// <summary>Taps a tile once the placement highlights the forced one alone.</summary>
		private void Place( int aTile )
		{
			EngineLoop.RunUntil( () => Highlighted.Any(), 30f );
			Assert.Equal( new[] { aTile }, Highlighted );
			Do( "tap " + aTile );
		}

		[ Fact ]
		public void Lesson2_StandardProjects_TheMarkedCityAndSale()
		{
			StartLesson( 2 );
			Until( "Lesson2.Parameters" );
			Marked( ETutorialArrow.GlobalParameters );
			Do( "press TutorialPopup.m_BtnOk" );
			Until( "Lesson2.Open", () => HumanToAct );
			Marked( ETutorialArrow.StandardProject );
			Assert.False( Usable< HUD_TopActionButton >( b => b.GetActionType() == EActionType.Award, "ActionButton" ) );
			Do( "press HUD_TopActionButton[ActionType=StandardProject].OnClick" );

			Until( "Lesson2.City" );
			Assert.False( Usable< StandardProjectElement >( e => e.name == "Greenery", "UseButton" ) );
			Do( "press StandardProjectElement[StandardProjectType=City].OnUseButtonPressed" );
			Place( 30 );

			// The second action: the standard projects again, only the marked card for sale.
			Until( "Lesson2.Sell", () => HumanToAct );
			Assert.Equal( EGridTileType.City, Game.GameData.BoardData.GetGridElementByID( 30 ).PlacedTile.TileType );
			Do( "press HUD_TopActionButton[ActionType=StandardProject].OnClick" );
			Do( "press StandardProjectElement[StandardProjectType=SellPatents].OnUseButtonPressed" );
			Assert.False( Usable< CardPreview >( c => c.CardId == 59, "m_BtnSelect" ) );
			Do( "press CardPreview[CardId=54].SelectCard" );
			Do( "press SellPatentPopupScreen.OnSellButtonTriggered" );

			Until( "Lesson2.Opponent", () => HumanToAct );
			Assert.Equal( new[] { 59 }, Game.GameData.GetPlayerBoardData( 1 ).HandCards );
			Do( "press HUD_EndTurnPanel.OnEndTurnSelected" );
			Until( "Lesson2.End" );
			Marked();
			Finish( EAchievementList.TutorialStandradProjects );
		}

		[ Fact ]
		public void Lesson3_Cards_TheCorporationsCardsAndTheMarkedCardPlayed()
		{
			StartLesson( 3 );
			Until( "Lesson3.Corporation", () => Shown( "CorporationSelectionPopup" ) );
			Marked( ETutorialArrow.BeginnnerCorporation );
			Do( "press CorporationCard[CorporationType=Beginner].SelectCorporation" );
			Until( "Lesson3.Board", () => !Shown( "CardSelectionScreen" ) );
			Marked( ETutorialArrow.PlayerBoardMC );
			Do( "press TutorialPopup.m_BtnOk" );

			// The card choice comes back with the lesson's cards alone.
			Until( "Lesson3.Cards", () => Shown( "CardSelectionScreen" ) );
			Assert.Equal( new[] { 50, 62, 71 }, UnityEngine.Object.FindObjectsOfType< CardPreview >().Select( c => c.CardId ).OrderBy( i => i ) );
			Do( "press CardSelectionScreen.OnConfirmSelected" );

			Until( "Lesson3.Hand", () => HumanToAct );
			Assert.Equal( new[] { 50, 71, 62 }, Game.GameData.GetPlayerBoardData( 1 ).HandCards );
			Assert.False( Usable< HUD_TopActionButton >( b => b.GetActionType() == EActionType.StandardProject, "ActionButton" ) );
			Do( "press HUD_PlayerTray.OpenPlayerDeckView" );
			Until( "Lesson3.Expand" );
			Marked( ETutorialArrow.HandCard );
			Do( "press CardPreview[CardId=71].CloseViewCards" );
			Assert.True( Shown( "ViewPlayerCardsScreen" ) );
			Do( "press CardPreview[CardId=50].CloseViewCards" );
			Until( "Lesson3.Next", () => Shown( "ExpandPlayerCardsScreen" ) );
			Marked( ETutorialArrow.CardArrowRight );
			Do( "press ScrollSnapRect.NextScreen" );

			Until( "Lesson3.Use" );
			Marked( ETutorialArrow.UseCard );
			Assert.False( Usable< BigCardPreview >( c => c.CardId == 71, "m_BtnUse" ) );
			Do( "press BigCardPreview[CardId=71].OnConfirmPressed" );
			Do( "press BigCardPreview[CardId=50].OnConfirmPressed" );
			Until( "Lesson3.End" );
			Marked();
			Assert.Equal( new[] { 71, 62 }, Game.GameData.GetPlayerBoardData( 1 ).HandCards );
			Finish( EAchievementList.TutorialCards );
		}

		[ Fact ]
		public void Lesson4_OtherActions_TheMarkedCardActionConversionAndMilestone()
		{
			StartLesson( 4 );
			Until( "Lesson4.Board" );
			Marked( ETutorialArrow.PlayerBoard );
			// The board shown over the lesson's blocker, which a touch closes.
			Assert.Equal( TM_TutorialManager.Instance.TutorialScreen.ContentPanel, Game.HUD.PlayerTray.transform.parent );
			Assert.True( ( (GameObject)GameTypes.GetValue( TM_TutorialManager.Instance.TutorialScreen, "m_Blocker" ) ).activeInHierarchy );
			Do( "press TutorialScreen.OnBlockerTriggeredHandler" );
			Until( "Lesson4.Actions", () => HumanToAct );
			Do( "press CardActionsPopup.OnClick" );

			// Only the marked card's action: the other one draws no card.
			Until( "Lesson4.Use" );
			Marked( ETutorialArrow.FirstAction );
			TM_PlayerResourceDataBank bank = Game.GameData.GetPlayerBoardData( 1 ).ResourceBank;
			int credits = bank[ EResourceType.MegaCredit ].Quantity;
			Do( "press CardActionElement[CardId=14].OnActionButtonTriggered" );
			Assert.Empty( Game.GameData.GetPlayerBoardData( 1 ).HandCards );
			Do( "press CardActionElement[CardId=13].OnActionButtonTriggered" );

			Until( "Lesson4.Plants", () => HumanToAct );
			Marked( ETutorialArrow.PlantConversion );
			Assert.Equal( credits + 5, bank[ EResourceType.MegaCredit ].Quantity );
			Assert.False( Usable< HUD_PlayerTray >( t => true, "HeatConversion" ) );
			Do( "press HUD_PlayerTray.OnPlantConversion" );
			Place( 30 );

			Until( "Lesson4.Milestones", () => HumanToAct );
			Do( "press HUD_EndTurnPanel.OnEndTurnSelected" );
			EngineLoop.RunUntil( () => Game.GameInfo.CurrentPlayerLocalId == 2, 60f );
			Until( "Lesson4.Milestones", () => HumanToAct );
			Do( "press HUD_TopActionButton[ActionType=Milestone].OnClick" );
			Until( "Lesson4.Claim" );
			Do( "press MilestoneElement[MilestoneType=Terraformer].OnUseButtonPressed" );
			Until( "Lesson4.End" );
			Finish( EAchievementList.TutorialAdditionalActions );
		}

		[ Fact ]
		public void Lesson5_Scoring_TheMarkedAwardToTheScoreboard()
		{
			StartLesson( 5 );
			Until( "Lesson5.Awards", () => HumanToAct );
			Do( "press HUD_TopActionButton[ActionType=Award].OnClick" );
			Until( "Lesson5.Fund" );
			Marked( ETutorialArrow.LandlordAward );
			Assert.False( Usable< AwardElement >( e => e.name == "Banker", "UseButton" ) );
			Do( "press AwardElement[AwardType=Landlord].OnUseButtonPressed" );
			Until( "Lesson5.Heat", () => HumanToAct );
			Marked( ETutorialArrow.HeatConversion );
			Do( "press HUD_PlayerTray.OnHeatConversion" );

			// The last global parameter is done: the generation's end is the game's.
			Until( "Lesson5.Pass", () => HumanToAct );
			Marked( ETutorialArrow.PlayerTabButton );
			Do( "press HUD_EndTurnPanel.OnEndTurnSelected" );
			EngineLoop.RunUntil( () => Game.GameInfo.CurrentPlayerLocalId == 2, 60f );
			Until( "Lesson5.Pass", () => HumanToAct );
			Do( "press HUD_EndTurnPanel.OnEndTurnSelected" );
			Do( "press GenericPopup.DefaultYesButton" );
			Until( "Lesson5.Pass", () => HumanToAct && Game.GameFlow.CurrentPhase == EStateMachine.FinalPlantConversion );
			Do( "press HUD_EndTurnPanel.OnEndTurnSelected" );
			Do( "press GenericPopup.DefaultYesButton" );

			// The race showed the cards' victory points, then the scoreboard; its Done ends the lesson.
			Until( "Lesson5.End", () => Shown( "ResultScreen" ) );
			Assert.True( TM_TutorialManager.Instance.CurrentTMTutorial.StepList[ 5 ].VerifyDependencies() );
			Do( "press Scoreboard.DoneButton" );
			EngineLoop.RunUntil( () => Shown( "GenericPopup" ), 30f );
			Assert.True( AchievementManager.Instance.IsAchievementActivated( EAchievementList.TutorialScoring ), "achievement" );
			Do( "press GenericPopup.DefaultOkButton" );
			EngineLoop.RunUntil( () => Game == null, 60f );
			Assert.False( TM_TutorialManager.Instance.IsTutorialActive() );
		}
	}
}
