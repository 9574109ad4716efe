/*
 * A state machine that also acts as a service provider. InitializeData copies each service from
 * the provider it receives into its own fields, then sets ServiceProvider to this machine. Update
 * is skipped while the current game's flow is paused. GetState searches the machine itself, then
 * each child state, descending depth-first into TM_StateMachine children. GetCondition searches
 * only this machine's transition conditions and then its AdditionalConditions.
 */
using System;

using UnityEngine;

using LorvaTor.EltaVio;
using LorvaTor.StateMachine;
using RentaBex.PlayReal.Plugin.Domain.GameState;

public class TM_StateMachine : SimpleStateMachine, IServiceProvider
{
    //============================================================
    // Fields
    //============================================================
    [SerializeField]
    private EStateMachine m_StateMachineID;

    /// <summary>
    /// Copied from the incoming provider in InitializeData and cleared in CleanData. The getters
    /// return these copies, so a nested machine passes on whatever its parent gave it.
    /// </summary>
    protected RandomGeneratorService _RandomService = null;
    protected TM_EventHistory _EventHistory = null;
    protected TM_EventProvider _EventProvider = null;
    protected SimultaneousTurnBuffer _SimultaneousTurnBuffer = null;
    protected RequestedPlayerService _RequestedPlayerToPlay = null;
    protected StashGameDataService _StashGameDataService = null;
    protected TM_ServerConnectionHandler _ServerConnectionHandler = null;
    protected OnlineSynchronizationService _OnlineSynchronizationService = null;
    private TM_Game m_Game = null;

    //============================================================
    // Properties
    //============================================================
    public EStateMachine StateMachineID
    {
        get { return m_StateMachineID; }
        private set { m_StateMachineID = value; }
    }

    //============================================================
    // Protected API
    //============================================================
    protected override void InitializeData(IServiceProvider aServiceProvider)
    {
        _RandomService = aServiceProvider.GetRandomGeneratorService();
        _EventHistory = aServiceProvider.GetEventHistory();
        _EventProvider = aServiceProvider.GetEventProvider();
        _SimultaneousTurnBuffer = aServiceProvider.GetSimultaneousTurnBuffer();
        _RequestedPlayerToPlay = aServiceProvider.GetRequestedPlayerToPlay();
        _StashGameDataService = aServiceProvider.GetStashGameDataService();
        _ServerConnectionHandler = aServiceProvider.GetServerConnectionHandler();
        _OnlineSynchronizationService = aServiceProvider.GetOnlineSynchronization();
        m_Game = aServiceProvider.GetCurrentGame();

        // Set after all services are copied, so this machine's getters return filled fields once
        // it serves as the provider.
        ServiceProvider = this;
    }

    //------------------------------------------------------------

    protected override void CleanData()
    {
        // The base cleanup runs first, then the service fields are cleared.
        base.CleanData();

        _RandomService = null;
        _EventHistory = null;
        _EventProvider = null;
        _SimultaneousTurnBuffer = null;
        _RequestedPlayerToPlay = null;
        _StashGameDataService = null;
        _ServerConnectionHandler = null;
        _OnlineSynchronizationService = null;
        m_Game = null;
    }

    //============================================================
    // Public API
    //============================================================
    public override void Update()
    {
        // While paused, nothing in base.Update runs, so child states and transitions are neither
        // updated nor evaluated.
        if(CannotUpdate())
        {
            return;
        }

        base.Update();
    }

    //------------------------------------------------------------

    protected virtual bool CannotUpdate()
    {
        // m_Game is null before InitializeData and after CleanData.
        TM_Game game = GetCurrentGame();

        // A missing game does not count as paused: with no game, updates continue.
        return null != game
            && game.GameFlow.IsPaused;
    }

    //------------------------------------------------------------

    public RandomGeneratorService GetRandomGeneratorService()
    {
        return _RandomService;
    }

    //------------------------------------------------------------

    public virtual TM_EventHistory GetEventHistory()
    {
        return _EventHistory;
    }

    //------------------------------------------------------------

    public virtual TM_EventProvider GetEventProvider()
    {
        return _EventProvider;
    }

    //------------------------------------------------------------

    public virtual SimultaneousTurnBuffer GetSimultaneousTurnBuffer()
    {
        return _SimultaneousTurnBuffer;
    }

    //------------------------------------------------------------

    public virtual RequestedPlayerService GetRequestedPlayerToPlay()
    {
        return _RequestedPlayerToPlay;
    }

    //------------------------------------------------------------

    public virtual StashGameDataService GetStashGameDataService()
    {
        return _StashGameDataService;
    }

    //------------------------------------------------------------

    public TM_Game GetCurrentGame()
    {
        return m_Game;
    }

    //------------------------------------------------------------

    public TM_ServerConnectionHandler GetServerConnectionHandler()
    {
        return _ServerConnectionHandler;
    }

    //------------------------------------------------------------

    public OnlineSynchronizationService GetOnlineSynchronization()
    {
        return _OnlineSynchronizationService;
    }

    //------------------------------------------------------------

    public virtual TState GetState<TState>()
        where TState : class, IState
    {
        // The predicate accepts every instance, so the first state of the type in search order is
        // returned.
        return GetState<TState>(
            state => true);
    }

    //------------------------------------------------------------

    /// <summary>
    /// Gets a specific state present in this state machine or one of its sub-states.
    /// </summary>
    /// <typeparam name="TState">The type of the state.</typeparam>
    /// <param name="aPredicate">The condition of the instance of this state type to look for.</param>
    public virtual TState GetState<TState>(Func<TState, bool> aPredicate)
        where TState : class, IState
    {
        // The machine tests itself first, so asking for TM_StateMachine, or any type it matches,
        // returns this machine.
        var state = this as TState;

        if (null != state
         && aPredicate(state))
        {
            return state;
        }

        // Example order: for children [A, B] where A is a nested TM_StateMachine, A is tested,
        // then all of A's subtree, and only then B.
        for (int i = 0; i < States.Count; i++)
        {
            USerializableState childState;
            childState = States[i];

            {
                var searchedState = childState as TState;
                if (null != searchedState
                 && aPredicate(searchedState))
                {
                    return searchedState;
                }
            }

            {
                // Only TM_StateMachine children are searched recursively; any other child is
                // tested only itself.
                var childTMStateMachine = childState as TM_StateMachine;
                if (null != childTMStateMachine)
                {
                    TState searchedState;
                    searchedState = childTMStateMachine.GetState(aPredicate);

                    if (null != searchedState)
                    {
                        return searchedState;
                    }
                }
            }
        }

        // Null when neither this machine nor any searched descendant matches.
        return null;
    }

    //------------------------------------------------------------

    public virtual TCondition GetCondition<TCondition>()
        where TCondition : USerializableCondition
    {
        // The first condition of the type wins, with transitions in list order before
        // AdditionalConditions; conditions inside child states are not searched.
        for (int i = 0; i < Transitions.Count; i++)
        {
            USerializableStateTransition transition;
            transition = Transitions[i];

            for (int j = 0; j < transition.Conditions.Count; j++)
            {
                var condition = transition.Conditions[j] as TCondition;

                if (null != condition)
                {
                    return condition;
                }
            }
        }

        for (int i = 0; i < AdditionalConditions.Count; i++)
        {
            var condition = AdditionalConditions[i] as TCondition;

            if (null != condition)
            {
                return condition;
            }
        }

        // Null when no transition condition or additional condition has the requested type.
        return null;
    }
}
