using System;
using I2.Loc;

namespace LorvaTor.Localization
{
	/// <summary>
	/// The game's one door to the localization core: texts by term and the current language.
	/// </summary>
	public static class LocalizationInterface
	{
		#region Events

		/// <summary>Raised with the new language after the language changed.</summary>
		public static event Action<string> OnLanguageChanged;

		#endregion

		#region Properties

		/// <summary>
		/// The current language by name ("English", "French"...). Setting it relocalizes every
		/// shown text and raises OnLanguageChanged when the language really changes.
		/// </summary>
		public static string Language
		{
			get { return LocalizationManager.CurrentLanguage; }
			set
			{
				if (value == LocalizationManager.CurrentLanguage)
				{
					return;
				}
				LocalizationManager.CurrentLanguage = value;
				if (OnLanguageChanged != null)
				{
					OnLanguageChanged(value);
				}
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// The text of a term in the current language. A text with no term (a key not in the
		/// table, or a text localized already) comes back as given, so localizing twice is
		/// harmless.
		/// </summary>
		public static string GetLocalizedText(string aKey)
		{
			string translation = LocalizationManager.GetTermTranslation(aKey);
			return string.IsNullOrEmpty(translation) ? aKey : translation;
		}

		#endregion
	}
}
