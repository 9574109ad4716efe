/*
 * Serializable pairing of a tab header button with its content object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor.ScreenModule
{
	[Serializable]
	public class SelectableTab
	{
		public Button		TabHeader;
		public GameObject	Content;
	}
}
