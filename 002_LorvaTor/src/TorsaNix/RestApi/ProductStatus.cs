/*
 * Published is 0 here, unlike the cross-promo ProductStatus, where ComingSoon is 0.
 */
namespace TorsaNix.RestApi
{
	public enum ProductStatus
	{
		published = 0,
		soon
	}
}
