using LorvaTor.ScreenModule;
using RentaBex.CrossPromo.Plugin.Domain;
using UnityEngine.Events;

namespace RentaBex.CrossPromo.Plugin.View
{
	/// <summary>
	/// The publisher's "more games" view, shown from the main menu once the network answered.
	/// </summary>
	public class CrossPromoView : BaseScreen
	{
		/// <summary>The filter of the products shown; None until the popup opens.</summary>
		public MoreGamesFilters Filter { get; private set; } = MoreGamesFilters.None;

		/// <summary>Raised when the view is shown and hidden, as the view's showcase page opened and closed.</summary>
		public UnityEvent OpenShowcasePage = new UnityEvent();
		public UnityEvent CloseShowcase = new UnityEvent();

		void OnEnable()
		{
			OpenShowcasePage.Invoke();
		}

		void OnDisable()
		{
			CloseShowcase.Invoke();
		}

		/// <summary>
		/// Opens the "more games" popup on its featured products.
		/// </summary>
		public void ShowMoreGamesPopup()
		{
			Filter = MoreGamesFilters.Featured;
			gameObject.SetActive(true);
		}
	}
}
