/*
 * Maps each EScene value to a scene name, stored in a ScriptableObject asset as a serializable
 * list. GetSceneName scans the list in order and returns the first matching name; a value that is
 * not listed logs an error and yields null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.ScreenModule
{
    [Serializable]
    public class SceneElement
    {
        public EScene SceneType;
        public string SceneName = string.Empty;
    }

    public class SceneMap : ScriptableObject
    {
		public static string NoSceneSelectedSTR = "Select Scene";

		public List<SceneElement> SceneList = new List<SceneElement>();

		public string GetSceneName(EScene aSceneType)
		{
			for(int i=0; i< SceneList.Count; ++i)
			{
				SceneElement currSceneElement = SceneList[i];

				if(currSceneElement.SceneType == aSceneType)
				{
					return currSceneElement.SceneName;
				}
			}

			Debug.LogError("Scene " + aSceneType + " does not exist.");
			return null;
		}
	}
}
