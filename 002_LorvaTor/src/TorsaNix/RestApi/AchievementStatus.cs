/*
 * Achievement lifecycle states from New (0); Null is the last value, after Retired.
 */
namespace TorsaNix.RestApi
{
	public enum AchievementStatus
	{
		New = 0,
		Active,
		Retired,
		Null
	}
}
