namespace RentaBex.CrossPromo.Plugin.Domain
{
	/// <summary>
	/// Game status values.
	/// </summary>
	public enum ProductStatus
	{
		/// <summary>
		/// The product is not released yet.
		/// </summary>
		ComingSoon,
		/// <summary>
		/// The product is released.
		/// </summary>
		Published
	}
}
