/*
 * Ranking kinds in lowercase, with established as 0 and provisional as 1.
 */
namespace TorsaNix.RestApi
{
	public enum RankingType
	{
		established = 0,
		provisional
	}
}
