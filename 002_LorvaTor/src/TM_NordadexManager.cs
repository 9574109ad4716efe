/*
 * Extends the base manager with a connection state machine that begins in Start, ticks in Update
 * and ends in OnDestroy. It also adds listeners for sent game inputs and connection events. A
 * successful login enables disconnecting when the app pauses and reconnecting when it resumes; a
 * failed login or logout disables this. A sent end-turn action triggers a clock request and a sent
 * research selection triggers a player-ready message, both only while connected.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Game.Domain.Message;
using RentaBex.PlayReal.Plugin.Network;
using UnityEngine;
using LorvaTor.EltaVio;
using LorvaTor.StateMachine;

public class TM_NordadexManager : NordadexManager
{
    #region Const Members

    public const int NB_GAMES_FOR_RANKING = 20;

    public const string DEFAULT_PRIVATE_GAME_PASSWORD = "private_game";

    #endregion

    #region Inspector Members

    [SerializeField] private SimpleStateMachine m_ConnectionStateMachine;
    /// <summary>
    /// Set by OnLoginSucceeded and cleared by OnLoginFailedOrLogout; OnApplicationPause does
    /// nothing while it is false.
    /// </summary>
    private                  bool               canDisconnectOrReconnect;

    #endregion

    #region Properties

    /// <summary>
    /// Casts the base singleton; the explicit cast throws if the instance is a different subclass.
    /// </summary>
    public static new TM_NordadexManager Instance
    { get { return (TM_NordadexManager)NordadexManager.Instance; } }

    /// <summary>
    /// The cast holds because CreateServerConnectionHandler below always returns a
    /// TM_ServerConnectionHandler.
    /// </summary>
    public new TM_ServerConnectionHandler ServerConnection
    { get { return (TM_ServerConnectionHandler)base.ServerConnection; } }

    public SimpleStateMachine ConnectionStateMachine
    { get { return m_ConnectionStateMachine; } }

    #endregion

    #region Methods

    #region MonoBehaviour Methods

    protected override void Start()
    {
        base.Start();
        // The state machine is begun with a null service provider, after base startup and before
        // listeners are attached.
        ConnectionStateMachine.Begin(null);
        AttachListeners();
    }

    /// <summary>
    /// Listeners are detached before the state machine ends, so no event reaches it after End.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        DetachListeners();
        ConnectionStateMachine.End();
    }

    protected override ServerConnectionHandler CreateServerConnectionHandler()
    {
        return new TM_ServerConnectionHandler();
    }

    protected override void Update()
    {
        base.Update();
        ConnectionStateMachine.Update();
    }

    /// <summary>
    /// Unity passes true on pause and false on resume. States ordered at or after Connected count
    /// as connected, so a pause drops a live connection and a resume reconnects one that is below
    /// Connected.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (ServerConnection.ServerConnection.ConnectionState == ConnectionState.NotInitialized || !canDisconnectOrReconnect)
            return;

        if (pauseStatus && ServerConnection.ServerConnection.ConnectionState >= ConnectionState.Connected)
        {
            ServerConnection.ServerConnection.Disconnect();
        }
        else if (!pauseStatus && ServerConnection.ServerConnection.ConnectionState < ConnectionState.Connected)
        {
            ServerConnection.ServerConnection.Reconnect();
        }
    }
    #endregion

    private void AttachListeners()
    {
        RequestInputState<GameActionEvent>.PlayerInputSent += OnActionInputSent;
        RequestInputState<SelectResearchCardsEvent>.PlayerInputSent += OnResearchInputSent;

        RentaBex.PlayReal.Plugin.Network.ServerConnection.ConnectionFailed += OnServerConnectionFailed;
        OnConnectionSuccess += OnLoginSucceeded;
        OnConnectionFailed += OnLoginFailedOrLogout;
    }

    private void DetachListeners()
    {
        RequestInputState<GameActionEvent>.PlayerInputSent -= OnActionInputSent;
        RequestInputState<SelectResearchCardsEvent>.PlayerInputSent -= OnResearchInputSent;

        RentaBex.PlayReal.Plugin.Network.ServerConnection.ConnectionFailed -= OnServerConnectionFailed;
        OnConnectionSuccess -= OnLoginSucceeded;
        OnConnectionFailed -= OnLoginFailedOrLogout;
    }


    private void OnActionInputSent(GameActionEvent aInput)
    {
        var lGameInfo = ServerConnection.GameInfo;
        var lServerConnection = ServerConnection.ServerConnection;

        if (!lGameInfo.IsOnline || lServerConnection.ConnectionState < ConnectionState.Connected)
            return;

        // Clocks are requested only when the action ends the turn; other end types send nothing.
        if (aInput.TurnEndType == (int)EEndTurnType.EndTurn)
        {
            lServerConnection.GetClocksRequest(lGameInfo.GameID);
        }
    }

    private void OnResearchInputSent(SelectResearchCardsEvent aInput)
    {
        if (ServerConnection.ServerConnection.ConnectionState < ConnectionState.Connected)
            return;
        var message = new PlayerReadyMessage(aInput.PlayerLocalID);
        ServerConnection.SendPlayerReadyMessage(message);
    }

    /// <summary>
    /// Any server connection failure clears IsLoggingIn and logs out, which flips the logging-in
    /// and logged-in conditions.
    /// </summary>
    private void OnServerConnectionFailed(Exception exception)
    {
        IsLoggingIn = false;
        Logout();
    }

    private void OnLoginSucceeded()
    {
        canDisconnectOrReconnect = true;
    }

    private void OnLoginFailedOrLogout(int errorCode)
    {
        canDisconnectOrReconnect = false;
    }

    #endregion
}
