/*
 * Condition that holds while the stash game data service, cached on Begin, has a current stash.
 */
using LorvaTor.StateMachine;

public class HasStashedGameData : USerializableCondition
{
    private StashGameDataService m_StashGameDataService;

    public override void Begin(IServiceProvider aServiceProvider)
    {
        m_StashGameDataService = aServiceProvider.GetStashGameDataService();
    }

    public override void End()
    {
        m_StashGameDataService = null;
    }
    
    public override bool IsSatisfied()
    {
        return null != m_StashGameDataService.CurrentStash;
    }
}
