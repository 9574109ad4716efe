/*
 * Shows the managed heap size in whole megabytes on the sibling Text component, refreshed every
 * frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor.DebugModule
{
    [RequireComponent(typeof(Text))]
    public class MemoryCounter : MonoBehaviour
    {

        private const string DISPLAY_FORMAT = "{0} MB";

        private const byte MB_OFFSET = 20;

        private Text text;


        #region Mono

        private void Start()
        {
            if (null == text)
            {
                text = GetComponent<Text>();
            }
        }

        private void Update()
        {
            long memory = GC.GetTotalMemory(false);
            // GetTotalMemory(false) reads the size without forcing a collection. Shifting right by
            // 20 divides by 1,048,576 and drops the remainder, so 52,428,800 bytes displays as "50
            // MB".
            text.text = string.Format(DISPLAY_FORMAT, (memory >> MB_OFFSET).ToString());
        }

        #endregion
    }
}
