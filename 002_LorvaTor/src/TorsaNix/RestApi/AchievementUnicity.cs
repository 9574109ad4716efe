/*
 * Achievement unicity modes starting at All (0); Null comes last.
 */
namespace TorsaNix.RestApi
{
	public enum AchievementUnicity
	{
		All = 0,
		First,
		Float,
		Null
	}
}
