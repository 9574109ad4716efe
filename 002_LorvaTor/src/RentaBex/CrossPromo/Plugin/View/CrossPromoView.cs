using LorvaTor.ScreenModule;
using RentaBex.CrossPromo.Plugin.Domain;

namespace RentaBex.CrossPromo.Plugin.View
{
	/// <summary>
	/// The publisher's "more games" view, shown from the main menu once the network answered.
	/// </summary>
	public class CrossPromoView : BaseScreen
	{
		/// <summary>The filter of the products shown; None until the popup opens.</summary>
		public MoreGamesFilters Filter { get; private set; } = MoreGamesFilters.None;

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
