/*
 * Base for agents, holding the Player that each agent acts for.
 */
namespace LorvaTor.EltaVio
{
	public class BaseAgent
	{
		protected Player _Owner;

		public BaseAgent( Player aOwner )
		{
			_Owner = aOwner;
		}
	}
}
