/*
 * Fills a UI Dropdown's options with translations of the terms in _Terms, in list order, and
 * rebuilds them when the language changes. Start subscribes to LocalizationManager.OnLocalizeEvent
 * and OnDestroy unsubscribes. OnEnable also refreshes, so a dropdown that was inactive during a
 * language change catches up when re-enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/Localize Dropdown")]
	public class LocalizeDropdown : MonoBehaviour
	{
		public List<string> _Terms = new List<string>();
		
		public void Start()
		{
            LocalizationManager.OnLocalizeEvent += OnLocalize;
            OnLocalize ();
		}

		public void OnDestroy()
		{
			LocalizationManager.OnLocalizeEvent -= OnLocalize;
		}
		
		void OnEnable ()
		{
			OnLocalize ();
		}
				
		public void OnLocalize()
		{
			// Skipped while disabled or inactive, and before any language is set; a later enable
			// or language event rebuilds the options.
			if (!enabled || gameObject==null || !gameObject.activeInHierarchy)
				return;
			
			if (string.IsNullOrEmpty(LocalizationManager.CurrentLanguage))
				return;

			UpdateLocalization();
		}

        public void UpdateLocalization()
		{
            Dropdown dropdown = GetComponent<Dropdown> ();
			if(dropdown == null) return;
			
			dropdown.options.Clear ();
			
			foreach (string term in _Terms)
			{
				string translatedText = LocalizationManager.GetTermTranslation (term);
				dropdown.options.Add(new Dropdown.OptionData( translatedText) );
			}
            
            //refresh values
            dropdown.RefreshShownValue ();
		}
	}
}
