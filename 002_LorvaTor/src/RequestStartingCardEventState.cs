/*
 * Collects each player's starting choices into one StartingCardEvent. After the base BeginState
 * sets that event as input, it is moved into m_BufferedEventProvider and the live provider is
 * reset. This lets the research-card and corporation states use the live provider in the meantime.
 * Their sent inputs for the same player are copied into the buffered event. EndState restores the
 * buffer before the base registers the result.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

using System;

using LorvaTor.StateMachine;

// A RequestInputState used to get the StartingCardEvent for each player.
[Serializable]
public class RequestStartingCardEventState : RequestInputState<StartingCardEvent>
{
    private TM_EventProvider m_BufferedEventProvider;

    protected override void BeginState( IServiceProvider aServiceProvider )
    {
        base.BeginState( aServiceProvider );

        // Holds a TM_EventProvider built from the live one, carrying the StartingCardEvent set by
        // the base BeginState.
        m_BufferedEventProvider = new TM_EventProvider( _EventProvider );
        _EventProvider.Reset();

        AttachListeners();
    }

    protected override void EndState()
    {
        // Detached before the buffer is restored, because the static events would otherwise keep
        // calling OnInputSent on this instance after it ends.
        DetachListeners();

        // Must run before base.EndState, which registers the current event only if it is still a
        // StartingCardEvent marked ToInput.
        _EventProvider.Copy( m_BufferedEventProvider );

        base.EndState();
    }

    protected override void CleanData()
    {
        base.CleanData();

        m_BufferedEventProvider = null;
    }

    public override StartingCardEvent GetDefaultInput( int aPlayerID, int aProxyPlayerID )
    {
        return new StartingCardEvent( aPlayerID, aProxyPlayerID );
    }

    public override void RequestInput()
    {
    }

    private void AttachListeners()
    {
        // Static events on each closed generic base, so inputs from any instance of those states
        // arrive here. OnInputSent takes IEvent, which fits both event types.
        RequestSelectResearchCardsEventState.PlayerInputSent += OnInputSent;
        RequestStartingCorporationEventState.PlayerInputSent += OnInputSent;
    }

    private void DetachListeners()
    {
        RequestSelectResearchCardsEventState.PlayerInputSent -= OnInputSent;
        RequestStartingCorporationEventState.PlayerInputSent -= OnInputSent;
    }

    private void OnInputSent( IEvent aInput )
    {
        // Inputs sent for other players are ignored.
        if( aInput.PlayerLocalID == m_BufferedEventProvider.CurrentEvent.PlayerLocalID )
        {
            m_BufferedEventProvider.CurrentEvent.Copy( aInput );
        }
    }
}
