// Stand-in of the I2 Localization core: the Localize component, which shows a term's text in
// the text component of its object.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
	public class Localize : MonoBehaviour
	{
		#region Attributes

		[SerializeField]
		private string mTerm = string.Empty;

		#endregion

		#region Properties

		/// <summary>The term shown; setting it shows the new term's text at once.</summary>
		public string Term
		{
			get { return mTerm; }
			set
			{
				mTerm = value;
				OnLocalize(true);
			}
		}

		#endregion

		#region Unity Methods

		private void OnEnable()
		{
			OnLocalize();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Writes the term's text, with its parameters applied, into the object's text. An
		/// inactive object is skipped unless forceLocalize; an unknown term leaves the text.
		/// </summary>
		public void OnLocalize(bool forceLocalize = false)
		{
			if (!forceLocalize && (!enabled || !gameObject.activeInHierarchy))
			{
				return;
			}
			string translation = LocalizationManager.GetTermTranslation(mTerm);
			if (translation == null)
			{
				return;
			}
			LocalizationManager.ApplyLocalizationParams(ref translation, GetComponent<LocalizationParamsManager>());
			TextMeshProUGUI textMesh = GetComponent<TextMeshProUGUI>();
			if (textMesh != null)
			{
				textMesh.text = translation;
			}
			Text text = GetComponent<Text>();
			if (text != null)
			{
				text.text = translation;
			}
		}

		#endregion
	}
}
