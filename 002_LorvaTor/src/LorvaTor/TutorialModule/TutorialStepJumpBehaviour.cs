/*
 * Watches the jumps of the step in progress and reports the first jump whose dependencies hold.
 * When a step starts, it takes that step, initializes each jump's dependencies and enables itself
 * so that Update polls them every frame. When that same step ends, it ceases those dependencies,
 * disables itself and drops the step. A satisfied jump is sent with this component as the sender
 * and the jump as the argument.
 */
using System.Collections.Generic;
using LorvaTor.Events;
using UnityEngine;

namespace LorvaTor.TutorialModule
{ 
    public class TutorialStepJumpBehaviour : MonoBehaviour
    {
        public UnitySenderArgsEvent TutorialStepJumpSatisfiedEvent;
        public TutorialStep Data { get; private set; }

        /// <summary>
        /// The component starts disabled so that Update does not run before a step has supplied
        /// Data.
        /// </summary>
        private void Awake()
        {
            enabled = false;
        }

        private void Update()
        {
            // Jumps are tried in list order, and polling stops at the first satisfied one, so an
            // earlier jump wins when several hold in the same frame.
            foreach (TutorialStepJump stepJump in Data.StepJumps)
            {
                if (TryJump(stepJump))
                {
                    return;
                }
            }
        }

        private bool TryJump(TutorialStepJump aStepJump)
        {
            bool jumpSatisfied = aStepJump.VerifyDependencies();
            
            if (jumpSatisfied && TutorialStepJumpSatisfiedEvent != null)
            {
                TutorialStepJumpSatisfiedEvent.Invoke(this, aStepJump);
            }

            return jumpSatisfied;
        }

        #region HELPERS
        public void Init(TutorialStepJump aStepJump)
        {
            if (aStepJump == null || aStepJump.Dependencies == null)
            {
                return;
            }

            foreach (TutorialDependency dependency in aStepJump.Dependencies)
            {
                
                dependency.Init();
            }
        }

        public void Cease(TutorialStepJump aStepJump)
        {
            if (aStepJump == null || aStepJump.Dependencies == null)
            {
                return;
            }

            foreach (TutorialDependency dependency in aStepJump.Dependencies)
            {
                dependency.Cease();
            }
        }

        /// <summary>
        /// The sender is the step behaviour raising its step (or the TutorialStep asset). Any other sender is ignored.
        /// </summary>
        public void OnTutorialStepStart(Object aSender)
        {
            TutorialStep tutoStepBehaviour = aSender as TutorialStep ?? (aSender as TutorialStepBehaviour)?.Data;
            if (tutoStepBehaviour == null)
            {
                return;
            }
            
            Data = tutoStepBehaviour;
            
            Data.StepJumps.List.ForEach(
                stepJump => { Init(stepJump); });

            enabled = true;
        }
        #endregion

        #region LISTENERS
        public void OnTutorialStepEnd(Object aSender, Object aArgs)
        {
            TutorialStep tutoStepBehaviour = aSender as TutorialStep ?? (aSender as TutorialStepBehaviour)?.Data;
            // Only the step taken at start can end this component's watch; end reports for any
            // other step leave its jumps running.
            if (tutoStepBehaviour == null || tutoStepBehaviour != Data)
            {
                return;
            }

            TutorialStepEndEventArgs stepEndArgs =
                aArgs as TutorialStepEndEventArgs;
            if (stepEndArgs == null)
            {
                return;
            }

            enabled = false;
            Data.StepJumps.List.ForEach(
                stepJump => { Cease(stepJump); });

            Data = null;
        }
        #endregion
    }
}
