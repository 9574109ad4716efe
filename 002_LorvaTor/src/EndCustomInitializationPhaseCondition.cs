/*
 * Extends the initialization end check so the phase also waits until the configured custom
 * initialization phase has finished playing its card actions.
 */
using LorvaTor.StateMachine;
using UnityEngine;

public class EndCustomInitializationPhaseCondition : EndInitializationPhaseCondition
{
    [SerializeField]
    private CustomInitializationPhase m_InitializationPhase;
    
    public override bool IsSatisfied()
    {
        return base.IsSatisfied()
               && m_InitializationPhase.HasFinishedPlayingCardActions;
    }
}
