/*
 * Agent type marking an AI player; Player.Agent then sets InGame presence.
 */
namespace LorvaTor.EltaVio
{
    public class AiAgent : BaseAgent
    {
        public AiAgent( Player aOwner ) : base( aOwner )
        {
        }
    }
}
