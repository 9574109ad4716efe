/*
 * Agent type marking a human seat, which GetNextFreePlayerHuman looks for.
 */
namespace LorvaTor.EltaVio
{
	public class HumanAgent : BaseAgent
	{
		public HumanAgent( Player aOwner ) : base( aOwner )
		{
		}
	}
}
