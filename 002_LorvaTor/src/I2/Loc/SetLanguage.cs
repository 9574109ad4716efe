using UnityEngine;


namespace I2.Loc
{
	//Use this component manually from a script or via SendMessage("OnClick") to set the language in the LocalizationManager
	[AddComponentMenu("I2/Localization/SetLanguage")]
	public class SetLanguage : MonoBehaviour
	{

		public string _Language;

		/// <summary>
		/// Also reached through SendMessage("OnClick").
		/// </summary>
		void OnClick()
		{
			ApplyLanguage();
		}

		/// <summary>
		/// A language the LocalizationManager does not have is ignored, and the current language is
		/// left as is.
		/// </summary>
		public void ApplyLanguage()
		{
            if (LocalizationManager.HasLanguage(_Language))
                LocalizationManager.CurrentLanguage = _Language;
        }
    }
}
