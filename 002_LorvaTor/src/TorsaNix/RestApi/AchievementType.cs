/*
 * Achievement categories starting at Normal (0), with Null as the final value.
 */
namespace TorsaNix.RestApi
{
	public enum AchievementType
	{
		Normal = 0,
		Officer,
		Event,
		Community,
		Null
	}
}
