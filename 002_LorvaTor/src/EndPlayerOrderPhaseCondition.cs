/*
 * Holds once the first player in the generation order differs from the first player recorded when
 * the phase started. Begin attaches the phase-start listener and takes an initial snapshot, so a
 * check before any phase starts compares against the order at Begin.
 */
using System;
using System.Collections.Generic;
using LorvaTor.StateMachine;

[Serializable]
public class EndPlayerOrderPhaseCondition : USerializableCondition
{
    private TM_GameInfo m_GameInfo;
    private List<int> m_StartingPhasePlayerOrder;

    public override void Begin(IServiceProvider aServiceProvider)
    {
        m_GameInfo = aServiceProvider.GetCurrentGame().GameInfo;

        AttachListeners();
        OnPhaseStart(null);
    }

    public override void End()
    {
        DetachListeners();
        m_GameInfo = null;
        m_StartingPhasePlayerOrder = null;
    }

    public override bool IsSatisfied()
    {
        // Only the first entry is compared; changes further down the order do not satisfy this.
        return m_GameInfo.GenerationPlayerOrder[0] != m_StartingPhasePlayerOrder[0];
    }

    private void AttachListeners()
    {
        TM_Phase.PhaseStart += OnPhaseStart;
    }

    private void DetachListeners()
    {
        TM_Phase.PhaseStart -= OnPhaseStart;
    }
    
    private void OnPhaseStart(TM_Phase aStartingPhase)
    {
        // Copied, so later changes to the live order leave the snapshot as it was.
        m_StartingPhasePlayerOrder = new List<int>(m_GameInfo.GenerationPlayerOrder);
    }
}
