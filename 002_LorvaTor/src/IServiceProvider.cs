/*
 * Gives game code one point of access to the random generator, event history and provider, turn
 * buffer, requested-player, stash and online synchronization services. It also exposes the current
 * game and the server connection handler. States are looked up by type, and the predicate overload
 * picks among states of that type; conditions are looked up by type.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor.EltaVio;
using LorvaTor.StateMachine;

public interface IServiceProvider
{
    RandomGeneratorService          GetRandomGeneratorService();
    TM_EventHistory                 GetEventHistory();
    TM_EventProvider                GetEventProvider();
    SimultaneousTurnBuffer          GetSimultaneousTurnBuffer();
    RequestedPlayerService          GetRequestedPlayerToPlay();
    StashGameDataService            GetStashGameDataService();
    TM_Game                         GetCurrentGame();
    TM_ServerConnectionHandler      GetServerConnectionHandler();
    OnlineSynchronizationService    GetOnlineSynchronization();
    
    TState                          GetState<TState>() where TState : class, IState;
    TState                          GetState<TState>(Func<TState, bool> aPredicate) where TState : class, IState;
    
    TCondition                      GetCondition<TCondition>() where TCondition : USerializableCondition;
}
