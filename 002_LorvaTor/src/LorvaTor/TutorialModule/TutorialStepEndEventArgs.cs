/*
 * Payload of a step end, telling listeners whether all of the step's dependencies held.
 */
using UnityEngine;

namespace LorvaTor.TutorialModule
{
    public class TutorialStepEndEventArgs : ScriptableObject
    {
        public bool IsStepCompleted;
    }
}
