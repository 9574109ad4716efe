/*
 * Asset holding the keys of one shortcut and the IsActive flag that input polling checks; the flag
 * is reset to true whenever the asset is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.InputMapping
{
    [Serializable]
    public class InputShortcut : ScriptableObject, IDrawableScriptableObject
    {
        public List<KeyCode> KeyList;
        public bool IsActive = true;

        private void OnEnable()
        {
            // Reactivate shortcut at start in case we have disabled them in editor only
            IsActive = true;
        }
    }
}
