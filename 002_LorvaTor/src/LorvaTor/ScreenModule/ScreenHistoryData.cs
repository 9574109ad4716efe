/*
 * One navigation-history entry: the screen to show again and its init info.
 */
using UnityEngine;

namespace LorvaTor.ScreenModule
{
	public class ScreenHistoryData
	{
		public EScreen	Screen;
        public object	InitInfo;
	}
}
