using UnityEngine;

namespace LorvaTor.ScreenModule
{
	/// <summary>
	/// Base of every screen the ScreenManager shows: it carries the screen's id, the data it was
	/// shown with (kept for the history), the focus and back-button flags, and the default back
	/// behaviour.
	/// </summary>
	public class BaseScreen : MonoBehaviour
	{
		#region Attributes

		[Header("Screen")]
		[Tooltip("The screen takes part in the focus stack and gets OnFocus.")]
		public bool CanBeFocused = true;
		[Tooltip("The screen is focused as soon as it is shown.")]
		public bool AutoFocus = true;
		[Tooltip("The back button stops at this screen and does nothing.")]
		public bool PreventBackButtonTransition;
		[Tooltip("HideScreen leaves this screen shown.")]
		public bool PreventScreenDestruction;

		#endregion

		#region Properties

		/// <summary>The id the ScreenManager showed this screen under.</summary>
		public EScreen ScreenEnumValue { get; set; }

		/// <summary>The data given to InitInfo, stored with the history so the screen can come back.</summary>
		public object InitInfoObj { get; protected set; }

		#endregion

		#region Unity Methods

		protected virtual void Awake()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		#endregion

		#region Public Methods

		/// <summary>Receives the data the screen is shown with; subclasses read it after calling this.</summary>
		public virtual void InitInfo(object aInitInfo = null)
		{
			InitInfoObj = aInitInfo;
		}

		/// <summary>
		/// Back button: hides this screen and shows the one before it in the history. Returns
		/// true as the press is handled.
		/// </summary>
		public virtual bool OnBackButtonClick()
		{
			HideScreen();
			MonoSingleton<ScreenManager>.Instance.ShowLastScreen();
			return true;
		}

		/// <summary>Hides this screen without adding it to the history.</summary>
		public virtual void HideScreen()
		{
			MonoSingleton<ScreenManager>.Instance.HideScreen(this, false);
		}

		/// <summary>Called when this screen becomes the top of the focus stack.</summary>
		public virtual void OnFocus()
		{
		}

		#endregion
	}
}
