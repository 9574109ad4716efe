using LorvaTor.StateMachine;
using System;

/// <summary>
/// <para>
/// Tells the end of the PlayerOrderPhase, so the game can resume,
/// since the last PlayerChange event has been correctly resolved
/// by the state machine.
/// </para>
/// </summary>
public class IsPlayerOrderPhaseReadyToHandleCondition : USerializableCondition
{
    //============================================================
    // Fields
    //============================================================
    private PlayerOrderPhase m_PlayerOrderPhase = null;

    //============================================================
    // Private API
    //============================================================
    public IsPlayerOrderPhaseReadyToHandleCondition()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        // Looks the phase up through the state tree, so it can be null if no PlayerOrderPhase is
        // reachable, and IsSatisfied would then throw.
        m_PlayerOrderPhase = aServiceProvider.GetState<PlayerOrderPhase>();
    }

    //------------------------------------------------------------

    public override void End()
    {
        m_PlayerOrderPhase = null;
    }

    //------------------------------------------------------------

    public override bool IsSatisfied()
    {
        // Polled on each check; the phase sets this flag once its last PlayerChange has been
        // resolved.
        return m_PlayerOrderPhase.ReadyForPlayerChangeEvent;
    }
}
