using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.ScreenModule
{
	/// <summary>
	/// What a GenericPopup does besides its text: the callbacks of its default buttons, the
	/// callbacks of the preset's extra buttons (by index) and an optional image.
	/// </summary>
	public class GenericPopupInfo
	{
		public Action YesButtonCallback;
		public Action NoButtonCallback;
		public Action OkButtonCallback;
		public Action CloseButtonCallback;
		/// <summary>The image shown in the popup; null hides the image panel.</summary>
		public Sprite Sprite;
		/// <summary>Callbacks of the preset's generic buttons, in button order.</summary>
		public List<Action> ExtraButtonCallbacks;
	}
}
