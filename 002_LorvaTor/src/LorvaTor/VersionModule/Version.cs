/*
 * Parses a "major.minor" string into two integers, lets callers change either part, and raises
 * OnVersionChanged after each change so listeners such as a text display can refresh.
 * VersionManager keeps one Version in a static property that any code can read once it has been
 * set.
 */
using System;
using UnityEngine;

namespace LorvaTor.VersionModule
{
    public class Version
    {
        public int MajorVersion { get; private set; }
        public int MinorVersion { get; private set; }

        public System.Action<Version> OnVersionChanged;

        /// <summary>
        /// Each part goes through int.TryParse, which yields 0 for a part that is not a number, so
        /// "2.x" gives 2.0 and an empty string gives 0.0. A missing minor part leaves MinorVersion
        /// at 0, and "1.5" and "1.05" both give minor 5.
        /// </summary>
        public Version(string aVersionStr)
        {
            string[] versionStr = aVersionStr.Split('.');
            if (versionStr.Length > 0)
            {
                int intValue = 0;
                int.TryParse(versionStr[0], out intValue);
                MajorVersion = intValue;

                if (versionStr.Length > 1)
                {
                    intValue = 0;
                    int.TryParse(versionStr[1], out intValue);
                    MinorVersion = intValue;
                }
            }
        }

        public void OnVersionChangedTrigger()
        {
            if (OnVersionChanged != null)
                OnVersionChanged(this);
        }

        public void SetMajorVersion(int aNewMajorVersionValue, bool aResetMinorVersion = true)
        {
            MajorVersion = aNewMajorVersionValue;

            // When resetting, SetMinorVersion raises the event, so either branch fires
            // OnVersionChanged exactly once.
            if (aResetMinorVersion)
            {
                SetMinorVersion(0);
            }
            else
            {
                OnVersionChangedTrigger();
            }
        }

        public void SetMinorVersion(int aNewMinorVersionValue)
        {
            MinorVersion = aNewMinorVersionValue;
            OnVersionChangedTrigger();
        }

        public void IncrementMajorVersion(bool aResetMinorVersion = true)
        {
            SetMajorVersion(MajorVersion + 1, aResetMinorVersion);
        }

        public void IncrementMinorVersion()
        {
            SetMinorVersion(MinorVersion + 1);
        }

        public string GetVersionStr()
        {
            // Minor values below 10 get a leading zero: major 1 with minor 5 gives "1.05", while
            // major 1 with minor 12 gives "1.12".
            return string.Format("{0}.{1}{2}", MajorVersion, MinorVersion < 10 ? "0" : string.Empty,  MinorVersion);
        }
    }

    public class VersionManager : MonoSingleton<VersionManager>
    {
        public static Version ApplicationVersionNumber { get; private set; }

        public void SetApplicationVersionNumber(Version aApplicationVersion)
        {
            ApplicationVersionNumber = aApplicationVersion;
        }
    }
}
