using RentaBex.PlayReal.Plugin.Domain.GameState;

using System;

using LorvaTor;
using LorvaTor.StateMachine;

using UnityEngine;

public class InputRequestedArgs : EventArgs
{
    public int PlayerID;
}

/// <summary>
/// Abstract StateMachine class handling input request.
/// </summary>
/// <typeparam name="TInput">The type of input to request.</typeparam>
[Serializable]
public abstract class RequestInputState<TInput> : TM_StateMachine where TInput : IEvent
{
    public static event Action<InputRequestedArgs> InputRequested;
    public static event Action<TInput> PlayerInputSent;

    protected TM_GameInfo CurrentGameInfo
    {
        get
        {
            return GetCurrentGame().GameInfo;
        }
    }

    protected TM_GameData CurrentGameData
    {
        get
        {
            return GetCurrentGame().GameData;
        }
    }

    /// <summary>
    /// Order matters: the default input is set as the current event with ToInput before
    /// RequestInput reads it back from _EventProvider.
    /// </summary>
    protected override void BeginState( IServiceProvider aServiceProvider )
    {
        base.BeginState( aServiceProvider );

        int requestingPlayerID = _RequestedPlayerToPlay.PlayerID;
        int proxyPlayerID = CurrentGameInfo.GetMyPlayerLocalId();

        TInput inputType = GetDefaultInput( requestingPlayerID, proxyPlayerID );
        _EventProvider.SetCurrentProvidedEvent( inputType, TM_EventProvider.EStatus.ToInput );

        // Desynchronize is called before input is requested.
        _OnlineSynchronizationService.Desynchronize();

        // Player action cached values are reset before each new input request.
        GetCurrentGame().ResetAllPlayerActionCachedValues();

        RequestInput();

        if(InputRequested!=null)
        {
            var args = new InputRequestedArgs {PlayerID = requestingPlayerID };
            InputRequested(args);
        }
    }

    /// <summary>
    /// Only an event still flagged ToInput and of this state's type is recorded. An event replaced
    /// or already handled is skipped.
    /// </summary>
    protected override void EndState()
    {
        base.EndState();

        if( BitMaskHelper.HasFlags( _EventProvider.CurrentStatus, TM_EventProvider.EStatus.ToInput ) &&
            _EventProvider.CurrentEvent is TInput )
        {
            HandleCompletedInput( (TInput)_EventProvider.CurrentEvent );
        }
    }

    /// <summary>
    /// Information handling for the processed input.
    /// </summary>
    /// <param name="aInput">The completed input.</param>
    protected virtual void HandleCompletedInput( TInput aInput )
    {
        // Clears ToInput first so the same input cannot be handled twice.
        _EventProvider.CurrentStatus &= ~TM_EventProvider.EStatus.ToInput;

        _EventHistory.RegisterRequestedEvent( aInput, CurrentGameData.GenerationLevel );

        if( PlayerInputSent != null )
        {
            PlayerInputSent( aInput );
        }
    }

    /// <summary>
    /// Method adding custom information to the event provided to the input requester.
    /// </summary>
    /// <param name="aPlayerID">The player ID asking for the input.</param>
    /// <param name="aProxyPlayerID">The proxy player's ID receiving this input.</param>
    /// <returns>The input with added information.</returns>
    public abstract TInput GetDefaultInput( int aPlayerID, int aProxyPlayerID );

    /// <summary>
    /// Use this method to request an input.
    /// </summary>
    public abstract void RequestInput();
}
