/*
 * A SimpleStateTransition that may fire only while the machine sits in one of the listed previous
 * states; the usual conditions are then checked by the base.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.StateMachine
{
    [Serializable]
    public class FromSpecificStateTransition : SimpleStateTransition
    {
        //============================================================
        // EXPOSED MEMBERS
        //============================================================
        //------------------------------------------------------------
        public List<USerializableState> AllowedPreviousStates = new List<USerializableState>();

        //============================================================
        // PUBLIC API
        //============================================================
        //------------------------------------------------------------
        public override bool CanTransitionToNextState(IState aCurrentState)
        {
            // Starts true and turns false once the current state matches an entry, which also ends
            // the loop.
            bool isPreviousStateAllowed = true;

            for (int i = 0; i < AllowedPreviousStates.Count && isPreviousStateAllowed; ++i)
            {
                USerializableState allowedPreviousState = AllowedPreviousStates[i];

                if (allowedPreviousState == aCurrentState)
                {
                    isPreviousStateAllowed = false;
                }
            }

            // Hence the result is true only for a listed state whose conditions hold, and an empty
            // list always gives false. Example: with list [A, B] and current state B, the flag
            // becomes false and the base result is returned.
            return !isPreviousStateAllowed && base.CanTransitionToNextState(aCurrentState);
        }
    }
}
