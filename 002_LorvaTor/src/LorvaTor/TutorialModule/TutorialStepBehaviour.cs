using LorvaTor.Events;
using UnityEngine;

namespace LorvaTor.TutorialModule
{ 
    /// <summary>
    /// Runs the current step. While enabled it polls the step's dependencies every frame and ends
    /// the step once they all hold.
    /// </summary>
    public class TutorialStepBehaviour : MonoBehaviour
    {
        [Header("Fired Events")]
        public UnitySenderEvent TutorialStepStartEvent;

        public UnitySenderArgsEvent TutorialStepEndEvent;

        public TutorialStep Data { get; private set; }

        private void Awake()
        {
            // Starts disabled so Update never runs without Data. The enabled flag also marks
            // whether a step is active.
            enabled = false;
        }

        public void Update()
        {
            // Polled rather than event-driven. A step with no dependency list ends on its first
            // frame.
            if (Data.VerifyDependencies())
            {
                ExitStep();
                return;
            }
        }

        #region TUTORIAL START
        public void EnterStep()
        {
            // A second enter is ignored, so dependencies are not re-initialised and do not lose
            // their satisfied state.
            if (enabled || Data == null)
            {
                return;
            }
            
            Init();
            
            CustomEnterStep();
            
            if (TutorialStepStartEvent != null)
            {
                TutorialStepStartEvent.Invoke(this);
            }
        }

        /// <summary>
        /// Typically where you want to pop certain UI Elements for the start of the step.
        /// Use in conjunction with CustomEnterStep in your inherited class of TutorialStepBehaviour.
        /// </summary>
        protected virtual void CustomEnterStep()  {}
        #endregion
        
        #region TUTORIAL END
        public void ExitStep()
        {
            // Only an active step can exit, so the exit call in OnTutorialStepChanged does nothing
            // when no step is running.
            if (!enabled || Data == null)
            {
                return;
            }

            
            CustomExitStep();
            
            // Dependencies are ceased before the event, so their listeners are detached before the
            // tutorial moves on.
            Cease();
            if (TutorialStepEndEvent != null)
            {
                TutorialStepEndEventArgs stepEnd = ScriptableObject.CreateInstance<TutorialStepEndEventArgs>();
                // Computed after Cease, so it reads the satisfied flags as they were stored.
                stepEnd.IsStepCompleted = Data.VerifyDependencies();
                
                TutorialStepEndEvent.Invoke(this, stepEnd);

                // The args exist only for this call; listeners must copy what they need.
                Destroy(stepEnd);
            }
        }
        

        /// <summary>
        /// freeze gameplay, wait, validate cards played, hide UI... Whatever you can think of that must be done after the completion of the tutorial step.
        /// Use in conjunction with CustomExitStep in your inherited class of TutorialStepBehaviour.
        /// </summary>
        protected virtual void CustomExitStep()  {}
        #endregion

        
        #region HELPERS
        private void Init()
        {

            // Enabled first, so Update starts polling on the next frame.
            enabled = true;
            if (Data.Dependencies != null)
            {
                foreach (TutorialDependency dependency in Data.Dependencies)
                {
                    dependency.Init();
                }
            }
        }

        private void Cease()
        {
            if (Data.Dependencies != null)
            {
                foreach (TutorialDependency dependency in Data.Dependencies)
                {
                    dependency.Cease();
                }
            }
            enabled = false;
        }
        #endregion
        
        #region LISTENERS

        public void OnTutorialStepChanged(Object aSender, Object aArgs)
        {
            TutorialBehaviour tutoBehaviour = aSender as TutorialBehaviour;
            if (tutoBehaviour == null)
            {
                return;
            }
            TutorialStepChangeEventArgs stepChangeArgs =
                aArgs as TutorialStepChangeEventArgs;
            if (stepChangeArgs == null)
            {
                return;
            }

            // Order matters here. The old step exits with its own Data before the next step
            // replaces it. A null NextStep leaves this behaviour idle.
            ExitStep();
            
            Data = stepChangeArgs.NextStep;

            EnterStep();
        }
        #endregion
    }
}
