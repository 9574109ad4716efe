/*
 * Lowercase time-span values, starting with day at 0 and ending with ever.
 */
namespace TorsaNix.RestApi
{
	public enum Period
	{
		day = 0,
		week,
		ever
	}
}
