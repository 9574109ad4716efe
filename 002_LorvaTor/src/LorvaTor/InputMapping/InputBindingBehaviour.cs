/*
 * Polls Unity input every frame for each binding in BindingList and calls the binding's Action
 * when one of its active shortcuts matches. TriggerKeyState is read as a set of key-state flags.
 * Each flagged state is mapped to the matching Input query, and every key of every active shortcut
 * is tested until the first hit. Shortcuts are switched on and off elsewhere, so this class only
 * skips the inactive ones.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.InputMapping
{
    /// <summary>
    /// Behaviour class that will check for input and execute action.
    /// </summary>
    public class InputBindingBehaviour : MonoBehaviour
    {
        [Tooltip("Bindings to update.")]
        public List<InputBinding> BindingList = new List<InputBinding>();

        private EKeyState[] m_AllKeyStates;

        private void Awake()
        {
            // The enum values are cached once so Update does not build a new array every frame.
            m_AllKeyStates = Enum.GetValues(typeof(EKeyState)).OfType<EKeyState>().ToArray();
        }

        private void Update()
        {
            // Check every binding
            foreach (InputBinding binding in BindingList)
            {
                UpdateBinding(binding);
            }
        }

        /// <summary>
        /// Check for input and call actions if they corresponds to the given bindings.<br/>
        /// Called when a binding is updated.
        /// </summary>
        public void UpdateBinding(InputBinding aInputBinding)
        {
            // Check for trigger key event
            foreach (EKeyState currentKeyState in m_AllKeyStates)
            {
                // Only check for specific key state event
                if ((aInputBinding.TriggerKeyState & currentKeyState) != currentKeyState)
                    continue;

                // Get the predicate corresponding to the key state
                Func<KeyCode, bool> predicate = GetKeyPredicate(currentKeyState);
                // Example: with TriggerKeyState set to Down and Up, the Hold pass fails the mask
                // test above and never reaches this point. States other than Down, Hold and Up get
                // no predicate and are skipped here.
                if (predicate == null)
                    continue;

                // Find the first match for a shortcut
                foreach (var shortcut in aInputBinding.ShortcutList)
                {
                    // Shortcuts that ShortcutDisablerManager has switched off are passed over
                    // without testing their keys.
                    if (!shortcut.IsActive)
                        continue;

                    foreach (KeyCode key in shortcut.KeyList)
                    {
                        // Returning on the first success means an Action runs at most once per
                        // binding per frame, even when several keys or states match.
                        if (TryCallAction(aInputBinding, predicate, key))
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Check predicate, invokes action is success.
        /// </summary>
        private bool TryCallAction(InputBinding aInputBinding, Func<KeyCode, bool> aPredicate, KeyCode aKey)
        {
            if (aPredicate(aKey))
            {
                aInputBinding.Action();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Find the a KeyCode predicate corresponding to the given EKeyState.
        /// </summary>
        private Func<KeyCode, bool> GetKeyPredicate(EKeyState aKeyState)
        {
            switch (aKeyState)
            {
                case EKeyState.Down: return Input.GetKeyDown;
                case EKeyState.Hold: return Input.GetKey;
                case EKeyState.Up: return Input.GetKeyUp;
            }
            return null;
        }
    }
}
