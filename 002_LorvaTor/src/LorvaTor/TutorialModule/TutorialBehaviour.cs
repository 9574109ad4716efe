/*
 * Runs one Tutorial asset by setting its current step index and announcing each change through
 * TutorialStepChangeEvent. Step behaviours answer that event by leaving the old step and entering
 * the new one. Step behaviours report back through OnTutorialStepEnd, which advances one step, and
 * jump behaviours report through OnTutorialStepJumpIsSatisfied, which moves to the jump's target.
 */
using LorvaTor;
using LorvaTor.Events;
using UnityEngine;

namespace LorvaTor.TutorialModule
{ 
    public class TutorialBehaviour : MonoBehaviour
    {
        [Header("Events")]
        public UnitySenderEvent TutorialStartEvent;
        public UnitySenderArgsEvent TutorialStepChangeEvent;

        #region DATA
        [SerializeField]
        private Tutorial m_Data;
        public Tutorial Data
        {
            get { return m_Data; }
            // Replacing a tutorial first moves the old one to index -1, which ends its active
            // step; assigning the same asset again does nothing.
            set
            {
                if (value == m_Data)
                {
                    return;
                }
                if (m_Data != null)
                {
                    MoveToStep(-1);
                }
                m_Data = value;
            }
        }
        #endregion
        #region TUTORIAL
        public void StartTutorial(int aTutorialStartStep = 0)
        {
            if (Data == null)
            {
                Debug.LogWarning("Trying to start a tutorial without data !");
                return;
            }
            Data.IsCompleted = false;
            MoveToStep(aTutorialStartStep);

            if (TutorialStartEvent != null)
            {
                TutorialStartEvent.Invoke(this);
            }
        }

        public void MoveToStep(int aStepIndex)
        {
            TutorialStepChangeEventArgs stepChangeArgs = ScriptableObject.CreateInstance<TutorialStepChangeEventArgs>();
            stepChangeArgs.PreviousStep = Data.CurrentStep;
            // The step being left counts as complete if all its dependencies hold or any of its
            // jumps is satisfied; when there is no current step the value is false.
            stepChangeArgs.IsPreviousStepComplete = stepChangeArgs.PreviousStep != null && (stepChangeArgs.PreviousStep.VerifyDependencies() || stepChangeArgs.PreviousStep.VerifyStepJumps());

            int stepsCount = Data.StepList.Count;
            // An index outside the list ends the tutorial. With 3 steps, moving from index 2 to 3
            // while step 2 is complete sets IsCompleted, but moving from index 1 to -1 does not.
            if (aStepIndex < 0 || aStepIndex >= stepsCount)
            {
                stepChangeArgs.NextStep = null;
                if (stepChangeArgs.IsPreviousStepComplete && Data.CurrentStepIndex == stepsCount - 1)
                {
                    Data.IsCompleted = true;
                }
            }
            else
            {
                stepChangeArgs.NextStep = Data.StepList[aStepIndex];
            }

            Data.CurrentStepIndex = aStepIndex;
            
            if (TutorialStepChangeEvent != null)
            {
                TutorialStepChangeEvent.Invoke(this, stepChangeArgs);
            }
            // The args object is destroyed right after the synchronous invoke, so listeners must
            // copy any values they need instead of keeping the reference.
            Destroy(stepChangeArgs);
        }
        #endregion

        #region LISTENERS

        public void OnTutorialStepJumpIsSatisfied(Object aSender, Object aArgs)
        {

            TutorialStepJumpBehaviour stepJumpBehaviour =
                aSender as TutorialStepJumpBehaviour;
            if (stepJumpBehaviour == null)
            {
                return;
            }

            TutorialStepJump stepJump = aArgs as TutorialStepJump;

            // Only a jump that belongs to the current step is acted on, so a late report from an
            // earlier step's jump is ignored.
            if (stepJumpBehaviour == null || Data == null || !Data.CurrentStep.StepJumps.Contains(stepJump))
            {
                return;
            }

            MoveToStep(stepJump.TargetJumpToStep);
        }

        public void OnTutorialStepEnd(Object aSender, Object aArgs)
        {
            TutorialStepBehaviour stepBehaviour = aSender as TutorialStepBehaviour;
            if (stepBehaviour == null)
            {
                return;
            }

            TutorialStepEndEventArgs stepEndArgs = aArgs as TutorialStepEndEventArgs;
            if (stepEndArgs == null)
            {
                return;
            }
            
            // End reports from a step that is no longer current are dropped, so one step cannot
            // advance the tutorial twice.
            if (Data == null || Data.CurrentStep != stepBehaviour.Data)
            {
                return;
            }

            MoveToStep(Data.CurrentStepIndex + 1);
        }

        #endregion
    }
}
