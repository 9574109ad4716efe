/*
 * Alternative exit from a step: once all its dependencies hold, the tutorial moves to
 * TargetJumpToStep. A null dependency list counts as satisfied.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
    public class TutorialStepJump : ScriptableObject, IDrawableScriptableObject
    {
        [SerializeField] 
        [JsonProperty]
        public int TargetJumpToStep;
        
        public TutorialDependencyList Dependencies = default;

        public bool VerifyDependencies()
        {
            if (Dependencies == null)
            {
                return true;
            }

            return Dependencies.List.TrueForAll(dependency => dependency.Verify());
        }
    }
}
