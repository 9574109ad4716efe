/*
 * Commits the local player's action to the server in two request/reply round trips, started from
 * Update. Begin caches the services and blocks local play. Update waits until the server's entry
 * for this game shows the same turn index and a turn_id equal to the acting player, then sends an
 * end-of-turn message. The ClientDataEvent reply sets the game-state flag and sends CommitAction.
 * The ActionCommitedEvent reply reopens play and sets the action flag. End unsubscribes both
 * handlers, clears every field and resets the latch, so the state can be entered again.
 */
using System;
using System.Linq;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Game.Domain.Message;
using RentaBex.PlayReal.Plugin.Domain.GameState;

using com.zenmerix.async;

using LorvaTor.EltaVio;
using LorvaTor.LoggerModule;
using LorvaTor.StateMachine;

public class CommitActionToServer : USerializableState
{
    //============================================================
    // Fields
    //============================================================
    private TM_GameInfo gameInfo;
    /// <summary>
    /// Set in Begin and nulled in End; Update and both server callbacks dereference them, so they
    /// are only usable between the two calls.
    /// </summary>
    private TM_ServerConnectionHandler serverConnectionHandler;
    private OnlineSynchronizationService onlineSynchronizationService;
    private TM_EventProvider eventProvider;

    //------------------------------------------------------------

    private bool isAllowedToCommitAction;

    //============================================================
    // Public API
    //============================================================
    public CommitActionToServer()
    {
    }

    //------------------------------------------------------------

    public sealed override void Begin(IServiceProvider serviceProvider)
    {
        serverConnectionHandler = serviceProvider.GetServerConnectionHandler();
        onlineSynchronizationService = serviceProvider.GetOnlineSynchronization();
        gameInfo = serviceProvider.GetCurrentGame().GameInfo;
        eventProvider = serviceProvider.GetEventProvider();

        // Local input stays blocked from here until OnActionCommitedEvent calls
        // UpdateUserAllowedToPlay after the server confirms the commit.
        gameInfo.ForbidLocalPlayerToPlay();
    }

    //------------------------------------------------------------

    public override void Update()
    {
        // Latch: once both server checks have passed, later Updates return at once, so
        // SynchronizeGameState runs at most once between Begin and End.
        if (isAllowedToCommitAction)
        {
            return;
        }

        StatusReport gameStatus;
        // Picks this game's entry from the handler's list of started games by matching game_id
        // against the local GameID.
        gameStatus = serverConnectionHandler.StartedGamesList.Find(x => x.game_id == gameInfo.GameID);

        // ReSharper disable once ConvertIfStatementToSwitchStatement
        // If the game state is not updated enough on my side, the other client might not wait for me enough
        // to send a PlayerChange event (for example).
        // So I need to wait to be sure the server has the right game state before determining who can send events.
        int myTurnID;
        myTurnID = gameInfo.GetTurnIndex();
        // Example: local turn index 5 against a server turn_index of 4 logs and returns; the check
        // repeats on each Update until both read 5.
        if (gameStatus.turn_index != myTurnID)
        {
            Logger.Log("Waiting for the right server turn. "
                + "LocalTurnIndex: " + myTurnID + "; "
                + "ServerTurnIndex: " + gameStatus.turn_index + "; ", ELogType.OnlineDebug);
            return;
        }

        int actingPlayerID;
        actingPlayerID = GetActingPlayerID();
        // For a PlayerChange the acting ID is the player whose turn just ended (see
        // GetActingPlayerID), so the server's turn_id must still name that player before anything
        // is sent.
        if (gameStatus.turn_id != actingPlayerID)
        {
            Logger.Log("Waiting to be allowed to commit actions. "
                + "ActingID: " + actingPlayerID + "; "
                + "TurnID: " + gameStatus.turn_id + "; ", ELogType.OnlineDebug);
            return;
        }

        // The latch is set before the message goes out, so an Update arriving while the reply is
        // pending cannot send it a second time.
        isAllowedToCommitAction = true;
        SynchronizeGameState();
    }

    //------------------------------------------------------------

    public sealed override void End()
    {
        // Both handlers are removed even if only one was added; in C#, removing a delegate that
        // was never subscribed has no effect.
        serverConnectionHandler.ServerConnection.ClientDataEvent -= OnClientDataEvent;
        serverConnectionHandler.ServerConnection.ActionCommitedEvent -= OnActionCommitedEvent;
        serverConnectionHandler = null;
        onlineSynchronizationService = null;
        gameInfo = null;
        eventProvider = null;

        // Resetting the latch lets a later Begin go through the whole turn-matching and commit
        // sequence again.
        isAllowedToCommitAction = false;
    }

    //============================================================
    // Private API
    //============================================================
    private void SynchronizeGameState()
    {
        IEvent lastSavedEvent = gameInfo.GameState.GetLastEvent<IEvent>();
        // A last event of type PlayerChange selects the end-of-player-turn message; any other
        // event selects the end-of-ongoing-turn message.
        MessageType messageType = GetMessageType(lastSavedEvent);
        // The handler is subscribed before SendMessage, so a reply cannot arrive before anyone
        // listens for it.
        serverConnectionHandler.ServerConnection.ClientDataEvent += OnClientDataEvent;
        var playerList = serverConnectionHandler.GameInfo.GetPlayersLocalIDs();

        serverConnectionHandler.SendMessage(messageType, playerList);
    }

    //------------------------------------------------------------

    private void OnClientDataEvent(ClientDataRequest request)
    {
        // It is done, so unsubscribe
        serverConnectionHandler.ServerConnection.ClientDataEvent -= OnClientDataEvent;
        // Read by the IsGameStateSynchronized condition. It is set before CommitAction is sent, so
        // it becomes true one round trip earlier than IsActionSynchronized.
        onlineSynchronizationService.IsGameStateSynchronized = true;

        SendActionToServer();
    }

    //------------------------------------------------------------

    private void SendActionToServer()
    {
        GameStateBase gameStateBase;
        gameStateBase = gameInfo.GameState.Base;

        System.Collections.Generic.List<int> nextPlayers;
        nextPlayers = GetNextPlayers(eventProvider, gameStateBase);

        var actingPlayerID = GetActingPlayerID();

        var messageStringBuilder = "Committing player action for player " + actingPlayerID + ". Next Players: ";
        // Example: NextPlayers [2, 0, 1] produce the log text "... Next Players: 2,0,1".
        messageStringBuilder += string.Join(",", nextPlayers.Select(i => i.ToString()).ToArray());
        string message = messageStringBuilder;

        Logger.Log(message, ELogType.OnlineDebug);

        // Subscribed before CommitAction for the same reason as ClientDataEvent: the confirmation
        // must not arrive before a listener exists.
        serverConnectionHandler.ServerConnection.ActionCommitedEvent += OnActionCommitedEvent;
        serverConnectionHandler.ServerConnection.CommitAction(
            gameInfo.GameID,
            actingPlayerID,
            nextPlayers,
            gameStateBase);
    }

    //------------------------------------------------------------

    private void OnActionCommitedEvent(ActionCommitedRequest request)
    {
        //It is done, so unsubscribe from the event and set the flag to true
        serverConnectionHandler.ServerConnection.ActionCommitedEvent -= OnActionCommitedEvent;
        // Reopens local play, which Begin forbade, and then raises the action flag that
        // IsActionSynchronized reads.
        gameInfo.UpdateUserAllowedToPlay();
        onlineSynchronizationService.IsActionSynchronized = true;
    }

    //------------------------------------------------------------

    private MessageType GetMessageType(IEvent lastSavedEvent)
    {
        return lastSavedEvent is PlayerChange
            ? MessageType.Message_EndPlayerTurn
            : MessageType.Message_EndOngoingGameTurn;
    }

    //------------------------------------------------------------

    private System.Collections.Generic.List<int> GetNextPlayers(
        TM_EventProvider eventProvider,
        GameStateBase gameStateBase)
    {
        var playerChange = eventProvider.CurrentEvent as PlayerChange;
        if (null == playerChange)
        {
            // Without a PlayerChange, the game state's own list is returned, not a copy.
            return gameStateBase.NextPlayers;
        }

        // The copy keeps gameStateBase.NextPlayers in its original order when Rearrange reorders
        // the sent list.
        var nextPlayers = new System.Collections.Generic.List<int>(gameStateBase.NextPlayers);
        nextPlayers.Rearrange(playerChange.PlayerLocalID); // Put the game's initiator at the first place, since the others players will refresh their game with the last game action.

        return nextPlayers;
    }

    //------------------------------------------------------------

    private int GetActingPlayerID()
    {
        var currentEvent = eventProvider.CurrentEvent;

        // For a PlayerChange, the acting player is the one whose turn just ended, not the event's
        // PlayerLocalID.
        var playerChange = currentEvent as PlayerChange;
        if (null != playerChange)
        {
            return playerChange.LastPlayingPlayerLocalID; // War fix for Colonies, avoids a change of player which is not in sync with the server.
        }

        // Any other event is credited to its own PlayerLocalID. CurrentEvent is dereferenced here
        // without a null check.
        return currentEvent.PlayerLocalID;
    }
}
