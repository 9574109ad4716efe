/*
 * Reads the project version from a "ProjectVersion" text asset under Resources, wraps it in a
 * Version, and hands it to a newly instantiated VersionManager placed under the module's parent
 * object. GetVersionString reads the same asset without needing an instance, and SaveVersionNumber
 * writes the current Version back to that text file inside the project's data folder.
 */
using System.IO;
using UnityEngine;

namespace LorvaTor.VersionModule
{
    public class VersionModule : BaseModule
    {
        private const string VERSION_FILE_NAME = "ProjectVersion";
        private const string VERSION_FILE_PATH = "/LorvaTor/VersionModule/Resources/ProjectVersion.txt";
        private const string DEFAULT_VALUE = "0.01";

        public Version VersionNumber { get; private set; }

        private VersionScreen m_VersionScreen;

        protected override void Initialize()
        {
            // The version is loaded before the VersionManager is created, so the manager receives
            // the parsed value rather than null.
            GetVersionNumber();
            if (SingletonInstance != null)
            {
                var versionManager = GameObject.Instantiate(SingletonInstance).GetComponent<VersionManager>();
                versionManager.transform.SetParent(_ParentObject.transform);
                versionManager.SetApplicationVersionNumber(VersionNumber);
            }
        }

        public override string GetModuleDescription()
        {
            return @"Versioning Module to allow to show current version of project on screen. Allows for easy changes to the version number. ";
        }

        public void GetVersionNumber()
        {
            TextAsset versionFile = Resources.Load(VERSION_FILE_NAME) as TextAsset;
            VersionNumber = new Version(versionFile.text);
        }

        public static string GetVersionString()
        {
            TextAsset versionFile = Resources.Load(VERSION_FILE_NAME) as TextAsset;
            // When the asset is absent, the file is created with DEFAULT_VALUE and loaded again;
            // if it is still not found, DEFAULT_VALUE itself is returned.
            if (versionFile == null)
            {
                //Create the Version File
                File.WriteAllText(Application.dataPath + VERSION_FILE_PATH, DEFAULT_VALUE);
                versionFile = Resources.Load(VERSION_FILE_NAME) as TextAsset;
            }
            return versionFile != null ? versionFile.text : DEFAULT_VALUE;
        }

        public void SaveVersionNumber()
        {
            //save the version file
            var versionFilePath = Application.dataPath + VERSION_FILE_PATH;
            // The file is only overwritten when it already exists, and the text comes from
            // GetVersionStr, so minor values below 10 are stored zero-padded.
            if (File.Exists(versionFilePath))
            {
                File.WriteAllText(versionFilePath, VersionNumber.GetVersionStr());
            }
        }
    }
}
