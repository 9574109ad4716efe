/*
 * Caches the current game on Begin and holds once that game reports its initialization complete;
 * subclasses can add further checks on top of this result.
 */
using LorvaTor.StateMachine;

[System.Serializable]
public class EndInitializationPhaseCondition : USerializableCondition
{
    private TM_Game m_CurrentGame;

    public override void Begin(IServiceProvider aServiceProvider)
    {
        m_CurrentGame = aServiceProvider.GetCurrentGame();
    }

    public override void End()
    {
        m_CurrentGame = null;
    }

    public override bool IsSatisfied()
    {
        return m_CurrentGame.InitializationComplete;
    }
}
