/*
 * A transition to a fixed NextState that fires once every condition in Conditions is satisfied.
 * Begin and End pass the transition's lifecycle on to each condition in list order, and Begin
 * hands the service provider to each of them.
 */
using System;
using LorvaTor;

namespace LorvaTor.StateMachine
{
    [System.Serializable]
    public class SimpleStateTransition : USerializableStateTransition
    {
        //============================================================
        // EXPOSED MEMBERS
        //============================================================
        //------------------------------------------------------------
        public USerializableState NextState;
        
        //============================================================
        // PUBLIC API
        //============================================================
        //------------------------------------------------------------
        public override void Begin(IServiceProvider aServiceProvider)
        {
            for (int i = 0; i < Conditions.Count; i++)
            {
                IServiceUser condition = Conditions[i];

                condition.Begin(aServiceProvider);
            }
        }
        
        //------------------------------------------------------------
        public override void End()
        {
            for (int i = 0; i < Conditions.Count; i++)
            {
                IServiceUser condition = Conditions[i];

                condition.End();
            }
        }

        //------------------------------------------------------------
        public override bool CanTransitionToNextState(IState aCurrentState)
        {
            // All conditions must hold: the first unsatisfied one returns false at once, and an
            // empty list returns true.
            for (int i = 0; i < Conditions.Count; i++)
            {
                USerializableCondition condition = Conditions[i];

                if (!condition.IsSatisfied())
                {
                    return false;
                }
            }

            return true;
        }

        //------------------------------------------------------------
        public override void TransitionToNextState(IStateMachine aStateMachine)
        {
            // A plain assignment of NextState; a null NextState is assigned as is.
            // ToHandleTransition rewrites NextState just before calling this.
            aStateMachine.CurrentState = NextState;
        }
    }
}
