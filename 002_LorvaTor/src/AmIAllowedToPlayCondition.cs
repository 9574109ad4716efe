/*
 * A state-machine condition that caches the current game's info on Begin, drops it on End, and
 * asks that info whether the local user may play.
 */
using LorvaTor.Events;
using LorvaTor.StateMachine;

public class AmIAllowedToPlayCondition : USerializableCondition
{
    private TM_GameInfo m_GameInfo;
	
    public override void Begin(IServiceProvider aServiceProvider)
    {
        m_GameInfo = aServiceProvider.GetCurrentGame().GameInfo;
    }

    public override void End()
    {
        m_GameInfo = null;
    }

    public override bool IsSatisfied()
    {
        return m_GameInfo.AmIAllowedToPlay();
    }
}
