/*
 * Disables every shortcut in the manager's ShortcutList except those in m_EnabledShortcutList. It
 * registers itself as the disabler, so ShortcutDisablerManager can count it, and reverts the same
 * shortcuts when it is disabled or destroyed. With m_DoDisableOnEnable set, this happens one frame
 * after enabling; otherwise DisableShortcuts and RevertDisableShortcuts are called directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LorvaTor.InputMapping
{
    /// <summary>
    /// Disables all shortcuts that are not onboard with the EnabledShortcutList. This is useful for:
    /// - tutorial, when we are waiting for the player to do a specific action.
    /// - popup like cheat menu, where we want the random to remain available.
    /// The following parameter must be set: Shortcut List scriptable object, Trigger Key State variable, delegate method.
    /// </summary>
    public class ShortcutsDisabler : MonoBehaviour
    {
        [SerializeField, Tooltip("If this flag is on, shortcuts will be disabled as long as this script is enabled.")]
        private bool m_DoDisableOnEnable;

        [SerializeField, Tooltip("The list of all shortcuts to keep enabled.")]
        private List<InputShortcut> m_EnabledShortcutList;

        /// <summary>
        /// A non-null value means this component is currently holding its shortcuts off. The same
        /// check makes DisableShortcuts and RevertDisableShortcuts act only once until the other
        /// one runs.
        /// </summary>
        private IEnumerable<InputShortcut> m_DisabledShortcuts;

        private void OnEnable()
        {
            if (m_DoDisableOnEnable)
            {
                StartCoroutine(DisableShortcutsAfterStart());
            }
        }

        private IEnumerator DisableShortcutsAfterStart()
        {
            // Wait one frame so the manager's Start has run.
            yield return null;
            DisableShortcuts();
        }

        private void OnDisable()
        {
            // Stopping the coroutine keeps a pending disable from firing after this component is
            // already disabled.
            StopAllCoroutines();
            RevertDisableShortcuts();
        }

        private void OnDestroy()
        {
            // If OnDisable has already run, this does nothing because the set was cleared there.
            RevertDisableShortcuts();
        }

        public void DisableShortcuts()
        {
            if (m_DisabledShortcuts != null)
                return;

            ShortcutDisablerManager manager = MonoSingleton<ShortcutDisablerManager>.Instance;
            // Except is evaluated lazily, so the set is recomputed from ShortcutList and
            // m_EnabledShortcutList every time it is enumerated, including in
            // RevertDisableShortcuts.
            m_DisabledShortcuts = manager.ShortcutList.Except(m_EnabledShortcutList);
            foreach (var shortcut in m_DisabledShortcuts)
            {
                manager.DisableShortcut(shortcut, this);
            }
        }

        public void RevertDisableShortcuts()
        {
            if (m_DisabledShortcuts == null)
                return;

            foreach (var shortcut in m_DisabledShortcuts)
            {
                MonoSingleton<ShortcutDisablerManager>.Instance.RevertDisableShortcut(shortcut, this);
            }

            // Reset lazy evaluation
            m_DisabledShortcuts = null;
        }
    }
}
