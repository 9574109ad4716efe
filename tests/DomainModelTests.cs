/*
 * Exercises the game-state events without the engine: deep copies of an action event, the merging
 * of starting-card events, lookup in TM_EventHistory by time and status, and the cloning of
 * System.Random so that a game's generator can continue from a saved point.
 */
using System.Collections.Generic;
using System.Linq;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The events a local game's turns are made of, and the history and generator they rest on.
	/// </summary>
	public class DomainModelTests
	{
		[ Fact ]
		public void GameActionEvent_CopyIsDeep_AndDefaultsHold()
		{
			GameActionEvent action = new GameActionEvent( 1, 0, 4 ) { TilePlacement = new TilePlacementInfo( 2, 1 ) };
			action.Cards.Add( 7 );
			action.SubActionEvents.Add( new GameActionEvent( 1, 0, 5 ) );

			GameActionEvent copy = (GameActionEvent) action.CreateCopy();
			copy.Cards.Add( 8 );
			// The copy is changed after it is made, so the assertions on the original below show
			// that its card list and its sub events are not shared.
			copy.SubActionEvents[ 0 ].Quantity = 3;

			// The defaults of a new event: no target child action, shown as -1, and an empty list
			// of passive effects.
			Assert.Equal( -1, new GameActionEvent().TargetChildActionID );
			Assert.Empty( new GameActionEvent().PassiveEffectsTriggered );
			Assert.Equal( action.Time, copy.Time );
			Assert.Equal( new[] { 7 }, action.Cards );
			Assert.Equal( 0, action.SubActionEvents[ 0 ].Quantity );
			Assert.NotSame( action.TilePlacement, copy.TilePlacement );
			// Two events built with the same arguments get different times, so Time tells separate
			// events apart while a copy keeps the original's time.
			Assert.NotEqual( action.Time, new GameActionEvent( 1, 0, 4 ).Time );
		}

		[ Fact ]
		public void StartingCardEvent_CopyMergesResearchAndCorporation()
		{
			StartingCardEvent start = new StartingCardEvent( 1, 1 );

			start.Copy( new SelectResearchCardsEvent( 1, 1 ) { SelectedCards = new List< int > { 3, 4 } } );
			start.Copy( new StartingCorporationEvent( 1, 1 ) { Corporation = 5 } );

			Assert.Equal( new[] { 3, 4 }, start.SelectedCards );
			Assert.Equal( 5, start.Corporation );
		}

		[ Fact ]
		public void EventHistory_FindsAnEventByTimeAndPlayers()
		{
			TM_EventHistory history = new TM_EventHistory();
			PlayerChange change = new PlayerChange( 2, 0 );

			history.RegisterRequestedEvent( change, 1 );
			history.RegisterHandledEvent( change.CreateCopy(), 1 );

			Assert.True( history.HasEventWithStatus( change.CreateCopy(), TM_EventHistory.EStatus.Handled | TM_EventHistory.EStatus.Requested ) );
			// A new event with the same players but its own time is not found, so the lookup
			// matches the time as well as the players.
			Assert.False( history.HasEventWithStatus( new PlayerChange( 2, 0 ), TM_EventHistory.EStatus.Requested ) );
			Assert.Single( history.GetGenerationEventHistory( 1, TM_EventHistory.EStatus.Handled ) );
		}

		[ Fact ]
		public void RandomClone_ContinuesIdentically()
		{
			System.Random random = new System.Random( 42 );
			// One number is drawn before cloning, so the clone must carry the generator's state in
			// the middle of its sequence, not just its seed.
			random.Next();

			System.Random clone = random.Clone();
			List< int > fromClone = Enumerable.Range( 0, 100 ).Select( i => clone.Next() ).ToList();

			Assert.Equal( Enumerable.Range( 0, 100 ).Select( i => random.Next() ), fromClone );
		}
	}
}
