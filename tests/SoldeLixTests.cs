/*
 * These tests pass game state, messages and protocol replies through a SoldeLix model over an
 * in-memory stream and check that what comes back matches what went in. Both objects are compared
 * as JSON that carries type names, so a lost field or a subtype read back as its base type shows
 * up as a string difference. MakeGameState builds one state holding every event kind, with nested
 * sub-actions and lists, so a single round trip covers them all. The last test checks that a type
 * outside the model is refused.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Newtonsoft.Json;

using com.zenmerix.async;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Game.Domain.Message;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using RentaBex.PlayReal.Plugin.Domain.Message;
using Xunit;

using Message = RentaBex.PlayReal.Game.Domain.Message.Message;

namespace Tests
{
	/// <summary>
	/// Game data through the precompiled model, as ServerConnection.GameDataModel reads it.
	/// </summary>
	public class SoldeLixTests
	{
		/// <summary>
		/// Each call uses a fresh model and stream, so no state carries over between tests.
		/// </summary>
		private static T RoundTrip< T >( object aValue )
		{
			SoldeLix model = new SoldeLix();
			MemoryStream stream = new MemoryStream();
			model.Serialize( stream, aValue );
			// Rewinding is required, because otherwise deserialization would start reading at the
			// end of the written data.
			stream.Position = 0;
			return (T) model.Deserialize( stream, null, typeof( T ) );
		}

		private static void AssertSame( object aExpected, object aActual )
		{
			// TypeNameHandling.All adds the type name to every object, so two objects with the
			// same fields but different runtime types still give different strings.
			JsonSerializerSettings settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };
			Assert.Equal( JsonConvert.SerializeObject( aExpected, settings ), JsonConvert.SerializeObject( aActual, settings ) );
		}

		private static GameStateBase MakeGameState()
		{
			GameStateBase state = new GameStateBase();
			// Most fields get non-default values so that a field dropped in the round trip changes
			// the JSON.
			GameActionEvent action = new GameActionEvent { PlayerLocalID = 2, ActionType = 5, TurnEndType = 3, GameActionID = "a1", IsCardFree = true, TargetChildActionID = 0, ProxyPlayerLocalID = 1 };
			action.Achievement = new AchievementEventParam( 1, 2 );
			action.TilePlacement = new TilePlacementInfo( 4, 1 ) { TileLocationName = 7 };
			action.ResourceInfo = new ResourceInformation( 1, true, 3 );
			action.Cards.AddRange( new[] { 1, 2, 3 } );
			action.SubActionEvents.Add( new GameActionEvent { ActionType = 9 } );
			action.ResourcesToSpend.Add( new ResourceInformation( 2, false, 4 ) );
			state.Events.Add( action );
			DraftCardEvent draft = new DraftCardEvent( 1, 0 );
			draft.AvailableCards.Add( 3 );
			draft.SelectedCards.Add( 3 );
			state.Events.Add( draft );
			state.Events.Add( new FinalPlantConversionEvent( 1, 1 ) { GreeneryTilePositions = new List< int > { 4, 5 } } );
			state.Events.Add( new PlayerChange( 3, 0 ) { LastPlayingPlayerLocalID = 0 } );
			state.Events.Add( new SelectResearchCardsEvent( 1, 0 ) { SelectedCards = new List< int > { 7, 8 } } );
			state.Events.Add( new StartingCardEvent( 1, 0 ) { SelectedCards = new List< int > { 9 }, Corporation = 0 } );
			state.Events.Add( new StartingCorporationEvent( 2, 0 ) { Corporation = 12 } );
			// The order 1, 0, 2 is unsorted, so a reordered list would be caught.
			state.NextPlayers.AddRange( new[] { 1, 0, 2 } );
			return state;
		}

		[ Fact ]
		public void GameStateWithEveryEventKind_RoundTrips_KeepingSubtypes()
		{
			GameStateBase state = MakeGameState();

			GameStateBase read = RoundTrip< GameStateBase >( state );

			// The seventh event added, checked directly as well as through the JSON comparison.
			Assert.IsType< StartingCorporationEvent >( read.Events[ 6 ] );
			AssertSame( state, read );
		}

		[ Fact ]
		public void Message_RoundTripsAsIMessage()
		{
			Message message = new Message( MakeGameState(), MessageType.Message_EndPlayerTurn );

			// Reading back as the IMessage interface requires the model to restore the concrete
			// Message type.
			IMessage read = RoundTrip< IMessage >( message );

			Assert.IsType< Message >( read );
			AssertSame( message, read );
		}

		[ Fact ]
		public void ProtocolReply_RoundTripsWithItsFields()
		{
			StatusReport report = new StatusReport { game_id = 5, status = GameStatus.Playing, turn_id = 2 };
			report.players.Add( new com.zenmerix.Player { id = 1, name = "a", is_bot = true } );
			report.forfeiters.Add( 3 );

			AssertSame( report, RoundTrip< StatusReport >( report ) );
		}

		[ Fact ]
		public void TypeOutsideTheModel_IsRefused()
		{
			// The test class itself serves as a type that the model does not know.
			Assert.Throws< InvalidOperationException >( () => RoundTrip< SoldeLixTests >( this ) );
		}
	}
}
