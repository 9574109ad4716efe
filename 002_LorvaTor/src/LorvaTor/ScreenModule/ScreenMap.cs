/*
 * Holds, in a ScriptableObject asset, each screen type's layer and prefabs, with a second prefab
 * used when HasMobileVersion is set. GetScreenElement returns the first element whose Screen
 * matches, or logs an error and returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.ScreenModule
{
    [Serializable]
    public class ScreenElement
    {
        public EScreen      Screen;
        public EScreenLayer ScreenLayer;

        public bool			HasMobileVersion;
        public GameObject	ScreenObj;
		public GameObject	MobileScreenObj;

		public ScreenElement(EScreen aScreenType)
		{
			Screen = aScreenType;
		}
    }


	public class ScreenMap : ScriptableObject
	{
		public List<ScreenElement> ScreenList;

		public ScreenElement GetScreenElement(EScreen aScreen)
		{
			for (int i = 0; i < ScreenList.Count; i++)
			{
				ScreenElement currScreenElement = ScreenList[i];

				if (currScreenElement.Screen == aScreen)
				{
					return currScreenElement;
				}
			}
			Debug.LogError("Screen " + aScreen + "");
			return null;
		}
	}
}
