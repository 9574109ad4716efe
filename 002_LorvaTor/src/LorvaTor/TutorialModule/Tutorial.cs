/*
 * Tutorial asset that holds an ordered step list, the dependencies gating its start, a completion
 * flag and the index of the step in progress. The asset name serves as its ID. The index resets to
 * -1, meaning not started, whenever the asset is enabled.
 */
using UnityEngine;

namespace LorvaTor.TutorialModule
{
    public abstract class Tutorial : ScriptableObject, IDrawableScriptableObject
    {
        [HideInInspector] 
        public TM_TutorialStepList StepList;

        [HideInInspector] 
        public TutorialDependencyList StartTutorialDependencies;

        [HideInInspector] 
        public bool IsCompleted;

        public string ID
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public int CurrentStepIndex { get; set; }

        public TutorialStep CurrentStep
        {
            get
            {
                if (IsOngoing)
                {
                    return StepList[CurrentStepIndex];
                }

                return null;
            }
        }

        public TutorialStep NextStep
        {
            get
            {
                if (HasNextStep)
                {
                    return StepList[CurrentStepIndex + 1];
                }

                return null;
            }
        }

        public bool IsOngoing
        {
            // With 3 steps, indexes 0 to 2 are ongoing, while -1 before the start and 3 after the
            // last step are not.
            get { return CurrentStepIndex >= 0 && CurrentStepIndex < StepList.Count; }
        }

        public bool HasNextStep
        {
            // This is true at -1 for any non-empty list, so before the start NextStep returns step
            // 0.
            get { return CurrentStepIndex < StepList.Count - 1; }
        }

        private void OnEnable()
        {
            CurrentStepIndex = -1;
        }
    }
}
