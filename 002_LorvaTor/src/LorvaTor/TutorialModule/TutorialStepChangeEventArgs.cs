/*
 * Payload of a step change; NextStep is null when the tutorial stops.
 */
using UnityEngine;

namespace LorvaTor.TutorialModule
{
    public class TutorialStepChangeEventArgs : ScriptableObject
    {
        public TutorialStep PreviousStep;
        public bool IsPreviousStepComplete;
        public TutorialStep NextStep;
    }
}
