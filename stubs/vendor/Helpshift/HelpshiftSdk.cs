// Stand-in of the Helpshift customer-support SDK: no support service here, so each call only logs
// what the SDK would show.
using UnityEngine;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		private static HelpshiftSdk s_Instance;

		public static HelpshiftSdk getInstance()
		{
			if (s_Instance == null)
			{
				s_Instance = new HelpshiftSdk();
			}
			return s_Instance;
		}

		public bool IsInstalled { get; private set; }

		public void install()
		{
			IsInstalled = true;
			Debug.Log("Helpshift: installed (no support service here).");
		}

		public void showFAQs()
		{
			Debug.Log("Helpshift: would show the FAQs.");
		}

		public void showConversation()
		{
			Debug.Log("Helpshift: would open a support conversation.");
		}
	}
}
