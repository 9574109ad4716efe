/*
 * Reference-counts the disabling of shortcuts. Each shortcut in ShortcutList maps to the
 * ShortcutsDisabler components that are currently holding it off. The first disabler switches a
 * shortcut inactive, and the shortcut comes back only when the last one reverts, so overlapping
 * disablers do not re-enable each other's shortcuts. Shortcuts that InitDictionary did not
 * register are refused with a warning.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LorvaTor.InputMapping
{
    /// <summary>
    /// Handles the dictionary of the list of shortcuts containing all disablers that disabled the input shortcut.
    /// </summary>
    public class ShortcutDisablerManager : MonoSingleton<ShortcutDisablerManager>
    {
        [SerializeField, Tooltip("The list of all shortcuts.")]
        public InputShortcutList ShortcutList;
        /// <summary>
        /// Keys are the shortcut assets themselves. While a shortcut's list is non-empty,
        /// DisableShortcut has set that shortcut inactive.
        /// </summary>
        private readonly Dictionary<InputShortcut, List<ShortcutsDisabler>>
            m_ShortcutDisablersStatusDictionary = new Dictionary<InputShortcut, List<ShortcutsDisabler>>();

        private void Start()
        {
            InitDictionary();
        }

        /// <summary>
        /// Initialize dictionary by emptying its content and refill it with ShortcutList parameter.
        /// </summary>
        public void InitDictionary()
        {
            m_ShortcutDisablersStatusDictionary.Clear();
            if (ShortcutList == null)
                return;

            foreach (InputShortcut shortcut in ShortcutList)
            {
                // Dictionary.Add throws ArgumentException if ShortcutList holds the same shortcut
                // twice.
                m_ShortcutDisablersStatusDictionary.Add(shortcut, new List<ShortcutsDisabler>());
            }
        }

        /// <summary>
        /// Check if aDisabler already disabled aShortcutToDisable, if not save this info in the dictionary and deactivate the said shortcut.
        /// </summary>
        public void DisableShortcut(InputShortcut aShortcutToDisable, ShortcutsDisabler aDisabler)
        {
            if (!m_ShortcutDisablersStatusDictionary.ContainsKey(aShortcutToDisable))
            {
                Debug.LogWarningFormat("DisableShortcut aborted: trying to disable an unreferenced shortcut: {0}", aShortcutToDisable.name);
                return;
            }

            List<ShortcutsDisabler> disablerList = m_ShortcutDisablersStatusDictionary[aShortcutToDisable];

            // Check if this disabler already disabled this shortcut
            if (disablerList.Contains(aDisabler))
                return;

            // A repeat call from the same disabler returns early above, so each disabler is listed
            // at most once and a single revert releases it.
            disablerList.Add(aDisabler);
            aShortcutToDisable.IsActive = false;
        }

        /// <summary>
        /// Check if aDisabler is the last of all disabler of aShortcutToDisable. If so, reactivate the said shortcut.
        /// </summary>
        public void RevertDisableShortcut(InputShortcut aShortcutToDisable, ShortcutsDisabler aDisabler)
        {
            if (!m_ShortcutDisablersStatusDictionary.ContainsKey(aShortcutToDisable))
            {
                Debug.LogWarningFormat("EnableShortcut aborted: trying to enable an unreferenced shortcut: {0}", aShortcutToDisable.name);
                return;
            }

            List<ShortcutsDisabler> disablerList = m_ShortcutDisablersStatusDictionary[aShortcutToDisable];

            // Only the disabler at the origin of the disabling can revert it
            if (!disablerList.Contains(aDisabler))
                return;

            // Example: A and B disable S, giving [A, B]. When A reverts, [B] remains and S stays
            // inactive. When B reverts, the list is empty and S is activated again.
            disablerList.Remove(aDisabler);

            // Check that it is the last disabler in the list
            if (disablerList.Count == 0)
            {
                // Finaly activate the shortcut
                aShortcutToDisable.IsActive = true;
            }
        }
    }
}
