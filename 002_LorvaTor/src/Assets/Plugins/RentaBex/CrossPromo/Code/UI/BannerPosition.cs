namespace Assets.Plugins.RentaBex.CrossPromo.Code.UI
{
	/// <summary>
	/// Defines possible banner positions
	/// </summary>
	public enum BannerPosition
	{
		/// <summary>
		/// The top banner.
		/// </summary>
		Top,
		/// <summary>
		/// The bottom banner.
		/// </summary>
		Bottom
	}
}
