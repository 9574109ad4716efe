/*
 * On Begin, adds the configured status flag to the event provider's current status; Update and End
 * do nothing.
 */
using System;
using LorvaTor.StateMachine;
using UnityEngine;
using UnityEngine.UI;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class SetProvidedEventStatusState : USerializableState 
{
    //============================================================
    // EXPOSED MEMBERS
    //============================================================
    //------------------------------------------------------------
    [SerializeField]
    private TM_EventProvider.EStatus m_StatusToSet;

    //============================================================
    // INTERNAL MECANISM
    //============================================================
    //------------------------------------------------------------
    public SetProvidedEventStatusState() { }

    //------------------------------------------------------------
    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_EventProvider eventProvider = aServiceProvider.GetEventProvider();
        // Bitwise OR adds the flag without clearing flags that are already set, and setting the
        // same flag again has no further effect.
        eventProvider.CurrentStatus |= m_StatusToSet; 
    }
    //------------------------------------------------------------
    public override void Update() { }

    //------------------------------------------------------------
    public override void End() { }
}
