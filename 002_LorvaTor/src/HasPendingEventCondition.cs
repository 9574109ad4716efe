/*
 * Caches the current game's info on Begin and holds while its game state reports a pending event;
 * subclasses read the protected info field.
 */
using LorvaTor.StateMachine;

public class HasPendingEventCondition : USerializableCondition
{
    protected TM_GameInfo _GameInfo;
    
    public override void Begin(IServiceProvider aServiceProvider)
    {
        _GameInfo = aServiceProvider.GetCurrentGame().GameInfo;
    }

    public override void End()
    {
        _GameInfo = null;
    }

    public override bool IsSatisfied()
    {
        return _GameInfo.GameState.HasPendingEvent();
    }
}
