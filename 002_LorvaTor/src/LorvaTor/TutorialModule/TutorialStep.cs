/*
 * Abstract step asset. The step completes when every dependency is satisfied, and its step jumps
 * offer alternative exits, any one of which is enough.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
    [Serializable]
    public abstract class TutorialStep : ScriptableObject, IDrawableScriptableObject
    {
        [HideInInspector] 
        public string Name = string.Empty;

        [HideInInspector] 
        public TutorialDependencyList Dependencies = default;

        [HideInInspector] 
        public TutorialStepJumpList StepJumps = default;

        [HideInInspector] 
        public bool AllowBacktracking;

        /// <summary>
        /// A missing dependency list counts as satisfied, and so does an empty one through
        /// TrueForAll; a missing or empty jump list means no jump applies.
        /// </summary>
        public bool VerifyDependencies()
        {
            if (Dependencies == null)
            {
                return true;
            }

            return Dependencies.List.TrueForAll(dependency => dependency.Verify());
        }

        public bool VerifyStepJumps()
        {
            if (StepJumps == null)
            {
                return false;
            }

            return StepJumps.List.Any(stepJump => stepJump.VerifyDependencies());
        }
    }
}
