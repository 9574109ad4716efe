// Stand-in of the I2 Localization core: LocalizationManager, the terms table and the current
// language. The table comes from the data file Localization/terms (tab separated: a header
// "Term<TAB>English<TAB>French..." then one term a line), read once on first use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		#region Types

		public delegate void OnLocalizeCallback();

		#endregion

		#region Attributes

		/// <summary>Where the terms table is loaded from, through Resources.</summary>
		private const string TERMS_RESOURCE = "Localization/terms";

		/// <summary>The languages of the table, in column order.</summary>
		private static List<string> m_Languages;
		/// <summary>Each term's texts, in the column order of m_Languages.</summary>
		private static Dictionary<string, string[]> m_Terms;
		private static string m_CurrentLanguage;
		private static bool m_IsChangingCultureInfo;

		/// <summary>Global parameter sources, asked after the local one.</summary>
		public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();

		/// <summary>Raised after every text was localized again.</summary>
		public static event OnLocalizeCallback OnLocalizeEvent;

		#endregion

		#region Properties

		/// <summary>
		/// The current language; the table's first language until one is set. Setting a
		/// language the table holds relocalizes every text.
		/// </summary>
		public static string CurrentLanguage
		{
			get
			{
				LoadTerms();
				return m_CurrentLanguage;
			}
			set
			{
				LoadTerms();
				if (!HasLanguage(value) || value == m_CurrentLanguage)
				{
					return;
				}
				m_CurrentLanguage = value;
				ApplyCultureInfo();
				LocalizeAll(true);
			}
		}

		/// <summary>None of the table's languages is written right to left.</summary>
		public static bool IsRight2Left
		{
			get { return false; }
		}

		#endregion

		#region Public Methods

		public static bool HasLanguage(string aLanguage)
		{
			LoadTerms();
			return aLanguage != null && m_Languages.Contains(aLanguage);
		}

		/// <summary>
		/// The term's text in the current language; null when the term is absent. An empty cell
		/// falls back to the first language's text.
		/// </summary>
		public static string GetTermTranslation(string aTerm, bool aFixForRTL = true, int aMaxLineLengthForRTL = 0, bool aIgnoreRTLnumbers = true)
		{
			LoadTerms();
			string[] texts;
			if (aTerm == null || !m_Terms.TryGetValue(aTerm, out texts))
			{
				return null;
			}
			string text = texts[m_Languages.IndexOf(m_CurrentLanguage)];
			return string.IsNullOrEmpty(text) ? texts[0] : text;
		}

		/// <summary>
		/// Replaces each {[NAME]} in aTranslation with its value from aLocalParams, else from the
		/// global ParamManagers; an unknown parameter stays as written.
		/// </summary>
		public static void ApplyLocalizationParams(ref string aTranslation, ILocalizationParamsManager aLocalParams)
		{
			if (string.IsNullOrEmpty(aTranslation))
			{
				return;
			}
			int start = aTranslation.IndexOf("{[", StringComparison.Ordinal);
			while (start >= 0)
			{
				int end = aTranslation.IndexOf("]}", start, StringComparison.Ordinal);
				if (end < 0)
				{
					return;
				}
				string name = aTranslation.Substring(start + 2, end - start - 2);
				string value = aLocalParams != null ? aLocalParams.GetParameterValue(name) : null;
				for (int i = 0; value == null && i < ParamManagers.Count; i++)
				{
					value = ParamManagers[i].GetParameterValue(name);
				}
				if (value != null)
				{
					aTranslation = aTranslation.Substring(0, start) + value + aTranslation.Substring(end + 2);
					end = start + value.Length - 2;
				}
				start = aTranslation.IndexOf("{[", end + 2, StringComparison.Ordinal);
			}
		}

		/// <summary>Localizes every Localize component again, then raises OnLocalizeEvent.</summary>
		public static void LocalizeAll(bool aForce = false)
		{
			foreach (Localize localize in UnityEngine.Object.FindObjectsOfType<Localize>())
			{
				localize.OnLocalize(aForce);
			}
			if (OnLocalizeEvent != null)
			{
				OnLocalizeEvent();
			}
		}

		/// <summary>With true, the thread's culture follows the current language.</summary>
		public static void EnableChangingCultureInfo(bool aEnable)
		{
			m_IsChangingCultureInfo = aEnable;
			ApplyCultureInfo();
		}

		#endregion

		#region Private Methods

		private static void ApplyCultureInfo()
		{
			if (!m_IsChangingCultureInfo)
			{
				return;
			}
			CultureInfo culture = CultureInfo.GetCultures(CultureTypes.NeutralCultures).FirstOrDefault(c => c.EnglishName == m_CurrentLanguage);
			if (culture != null)
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		/// <summary>Reads the terms table once; a missing file leaves an English-only empty table.</summary>
		private static void LoadTerms()
		{
			if (m_Terms != null)
			{
				return;
			}
			m_Terms = new Dictionary<string, string[]>();
			m_Languages = new List<string> { "English" };
			TextAsset asset = Resources.Load<TextAsset>(TERMS_RESOURCE);
			if (asset == null)
			{
				Debug.LogError("Localization terms not found: " + TERMS_RESOURCE);
			}
			else
			{
				string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
				m_Languages = lines[0].Split('\t').Skip(1).ToList();
				for (int i = 1; i < lines.Length; i++)
				{
					if (lines[i].Length == 0)
					{
						continue;
					}
					string[] cells = lines[i].Split('\t');
					string[] texts = new string[m_Languages.Count];
					for (int j = 0; j < texts.Length; j++)
					{
						texts[j] = j + 1 < cells.Length ? cells[j + 1].Replace("\\n", "\n") : string.Empty;
					}
					m_Terms[cells[0]] = texts;
				}
			}
			m_CurrentLanguage = m_Languages[0];
		}

		#endregion
	}
}
