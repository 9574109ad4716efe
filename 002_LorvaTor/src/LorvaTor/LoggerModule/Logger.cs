/*
 * Sends text to the Unity console wrapped in a rich-text colour tag. A second Log overload filters
 * messages by log type against a shared static mask and picks that type's colour from a static
 * table. LogMask and LogTypeColors are process-wide static state, so typed calls depend on them
 * being filled first, as LoggerModule's Initialize does.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace LorvaTor.LoggerModule
{
    public static class Logger
    {
        public static ELogType LogMask { get; set; }

        public static Dictionary<ELogType, Color> LogTypeColors = new Dictionary<ELogType, Color>();

        public static void SetLogTypeColors(LoggerModule.ElogTypeColorDictionary aLogTypeColorDict)
        {
            // A new dictionary is built rather than the old one being added to, so entries from an
            // earlier call are dropped.
            LogTypeColors = new Dictionary<ELogType, Color>();
            foreach (var pair in aLogTypeColorDict)
            {
                LogTypeColors.Add(pair.Key, pair.Value);
            }
        }

        public static void Log(string aStrToLog, Color aColor = new Color())
        {
            // The default Color is all zeros, so an omitted colour and an explicit transparent
            // black both print as black.
            if (aColor == new Color()) aColor = Color.black;

            string hexColor = "#" + ColorToHex(aColor);
            UnityEngine.Debug.Log("<color=" + hexColor + ">" + aStrToLog + "</color>");
        }

        /// <summary>
        /// Color converts implicitly to Color32 with 0–255 channels, and alpha is dropped; for
        /// example, Color.red gives "FF0000".
        /// </summary>
        private static string ColorToHex(Color32 color)
        {
            string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
            return hex;
        }

        public static void Log(string aStrToLog, ELogType aLogType)
        {
            if (BitMaskHelper.HasFlags((int)LogMask, (int)aLogType))
            {
                // A type that passes the mask but has no colour entry is logged in the default colour.
                Color color;
                LogTypeColors.TryGetValue(aLogType, out color);
                Log(aStrToLog, color);
            }
        }
    }
}
