/*
 * A serializable state machine that runs a list of states and switches between them through an
 * ordered list of transitions. Begin stores the service provider, starts the transitions and
 * additional conditions, then enters the first state. Once started, Update lets the first
 * transition that can fire move the machine, then updates the current state. Setting CurrentState
 * ends the old state, begins the new one with the stored provider and raises the changed event;
 * End leaves the current state before ending sub-components and clearing data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorvaTor;
using LorvaTor.Events;
using UnityEngine;

namespace LorvaTor.StateMachine
{
    [Serializable]
    public class SimpleStateMachine : USerializableStateMachine
    {
        private IState m_CurrentState;

        [SerializeField]
        [Tooltip("Event to raise when the current state changed.")]
        private UnitySenderEvent m_CurrentStateChangedEvent;
        
        [NonSerialized]
        private bool m_IsStarted;
        
        /// <summary>
        /// The first entry is the start state.
        /// </summary>
        public List<USerializableState> States = new List<USerializableState>();
        /// <summary>
        /// Checked in order on each Update; the first that can fire wins, so earlier entries take
        /// priority.
        /// </summary>
        public List<USerializableStateTransition> Transitions = new List<USerializableStateTransition>();
        /// <summary>
        /// Begun and ended alongside the transitions; the machine itself never evaluates them.
        /// </summary>
        public List<USerializableCondition> AdditionalConditions = new List<USerializableCondition>();

        public IState StartState
        {
            get
            {
                // Null when the list is null or empty, which leaves the machine with no current
                // state.
                return States?.FirstOrDefault();
            }
        }
        
        public override IState CurrentState
        {
            get
            {
                return m_CurrentState;
            }

            set
            {
                // Assigning the same state again neither restarts it nor raises the changed event.
                if (value == m_CurrentState)
                {
                    return;
                }

                if (m_CurrentState != null)
                {
                    // The old state is ended before the new one is stored and begun, so the two
                    // never run together.
                    m_CurrentState.End();
                }

                m_CurrentState = value;
                
                if (m_CurrentState != null)
                {
                    var logMessage = string.Format("{0} enters {1} state.", name, m_CurrentState);
                    LoggerModule.Logger.Log(logMessage, ELogType.StateMachine);
                    // Uses the provider stored by InitializeData.
                    m_CurrentState.Begin(ServiceProvider);
                }
                
                // Raised even when the new state is null, as happens in End.
                if (m_CurrentStateChangedEvent != null)
                {
                    m_CurrentStateChangedEvent.Invoke(this);
                }
            }
        }

        public IServiceProvider ServiceProvider { get; protected set; }

        private void OnDisable()
        {
            // CleanData also ends the transitions and additional conditions.
            CleanData();
        }

        public sealed override void Begin(IServiceProvider aServiceProvider)
        {
            // A second Begin while running does nothing.
            if (IsStarted())
            {
                return;
            }

            InitializeData(aServiceProvider);

            BeginState(aServiceProvider);
            BeginSubComponents();

            // The start state is entered only after the transitions and conditions have begun.
            CurrentState = StartState;
            // Set last, so Update does nothing until setup is complete.
            m_IsStarted = true;
        }
        
        public override void Update()
        {
            if (!IsStarted())
            {
                return;
            }

            // If a transition fires, the newly entered state is updated in this same call.
            TryToTransition();

            if (CurrentState != null)
            {
                CurrentState.Update();
            }
        }
        
        public sealed override void End()
        {
            if (!IsStarted())
            {
                return;
            }
            
            // Cleared first, so Update stops before teardown begins.
            m_IsStarted = false;
                        
            // Ends the current state through the setter, which raises the changed event with null.
            CurrentState = null;

            EndSubComponents();
            EndState();
            
            CleanData();
        }

        public override bool IsStarted()
        {
            return m_IsStarted;
        }

        protected virtual bool TryToTransition()
        {
            // At most one transition fires per call; the result tells whether one did.
            for (int i = 0; i < Transitions.Count; i++)
            {
                var transition = Transitions[i];
                
                if(transition.CanTransitionToNextState(CurrentState))
                {
                    // The transition is handed the machine itself to act on.
                    transition.TransitionToNextState(this);
                    return true;
                }
            }

            return false;
        }

        protected virtual void InitializeData(IServiceProvider aServiceProvider)
        {
            // ServiceProvider must be set here, before BeginSubComponents and the start state read
            // it.
            ServiceProvider = aServiceProvider;
        }
        
        protected virtual void CleanData()
        {
            EndSubComponents();
            ServiceProvider = null;
        }
        
        /// <summary>
        /// Empty hook for subclasses; it runs before sub-components start, and EndState runs after
        /// they end.
        /// </summary>
        protected virtual void BeginState(IServiceProvider aServiceProvider)
        {
        }
        
        protected virtual void EndState()
        {
        }

        protected virtual void BeginSubComponents()
        {
            // Transitions begin before additional conditions, and EndSubComponents ends them in
            // the reverse order.
            for (int i = 0; i < Transitions.Count; i++)
            {
                var transition = Transitions[i];
                transition.Begin(ServiceProvider);
            }

            for (int i = 0; i < AdditionalConditions.Count; i++)
            {
                var condition = AdditionalConditions[i];
                condition.Begin(ServiceProvider);
            }
        }

        protected virtual void EndSubComponents()
        {
            for (int i = 0; i < AdditionalConditions.Count; i++)
            {
                var condition = AdditionalConditions[i];
                condition.End();
            }

            for (int i = 0; i < Transitions.Count; i++)
            {
                var transition = Transitions[i];
                transition.End();
            }
        }
    }
}
