/*
 * Base condition for phases where each player plays over several turns: it holds once every
 * player's status has the flags in the configured required status. Begin builds a per-player
 * status table, all None, and then attaches listeners; End detaches them before clearing data, so
 * handlers never see a missing table. Subclasses subscribe OnGenericEventHandled to their event
 * type and may narrow IsEndPhaseEvent. Any phase end resets all statuses, a handled PlayerChange
 * adds its flag only after the generic event, and applying stashed game data removes the flags set
 * by events from the stash's index onward.
 */
using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor;
using LorvaTor.StateMachine;
using UnityEngine;

public abstract class EndMultiTurnPhaseCondition<TEvent> : USerializableCondition where TEvent : IEvent
{
    [SerializeField]
    [BitMask]
    private EStatus m_RequiredStatus = EStatus.HasSentGenericEvent;

    private List<int> m_PlayerIDs;
    /// <summary>
    /// Keyed by player local ID; the handlers index it directly, so every event's player ID is
    /// expected to be a key here.
    /// </summary>
    private Dictionary<int, EStatus> m_PlayersEndPhaseEventStatus;
    /// <summary>
    /// Source of the raw event list that is scanned when stashed data is applied.
    /// </summary>
    private GameState m_GameState;
    
    [Flags]
    public enum EStatus
    {
        None = 0,
        HasSentGenericEvent = (1 << 0),
        HasSentPlayerChange = (1 << 1)
    }

    /// <summary>
    /// Sealed so the data-then-listeners order holds for every subclass; the handlers rely on the
    /// status table already existing.
    /// </summary>
    public sealed override void Begin(IServiceProvider aServiceProvider)
    {
        InitializeData(aServiceProvider);
        AttachListeners();
    }

    public sealed override void End()
    {
        DetachListeners();
        CleanData();
    }
    
    /// <summary>
    /// Example: required HasSentGenericEvent with statuses {1: HasSentGenericEvent, 2: None} gives
    /// false until player 2's event is handled. With no players the loop is empty and the result is
    /// true.
    /// </summary>
    public override bool IsSatisfied()
    {
        foreach (var playerTurnActionStatus in m_PlayersEndPhaseEventStatus)
        {
            if (!playerTurnActionStatus.Value.HasFlags(m_RequiredStatus))
            {
                return false;
            }
        }

        return true;
    }

    protected virtual void InitializeData(IServiceProvider aServiceProvider)
    {
        m_PlayerIDs = aServiceProvider.GetCurrentGame().GameInfo.GetPlayersLocalIDs();
        m_PlayersEndPhaseEventStatus = new Dictionary<int, EStatus>(m_PlayerIDs.Count);
        for (int i = 0; i < m_PlayerIDs.Count; i++)
        {
            int playerID = m_PlayerIDs[i];
            // Dictionary.Add throws on a duplicate key, so the player list must hold each ID once.
            m_PlayersEndPhaseEventStatus.Add(playerID, EStatus.None);
        }

        m_GameState = aServiceProvider.GetCurrentGame().GameInfo.GameState;
    }

    protected virtual void CleanData()
    {
        m_PlayersEndPhaseEventStatus = null;
        m_PlayerIDs = null;
        m_GameState = null;
    }

    /// <summary>
    /// The default accepts every event of the type; subclasses narrow which events close a player's
    /// phase.
    /// </summary>
    protected virtual bool IsEndPhaseEvent(TEvent aPhaseEvent)
    {
        return true;
    }

    protected virtual void AttachListeners()
    {
        TM_Phase.PhaseEnd += OnPhaseEnd;
        HandleEventState<PlayerChange>.GameStateEventHandled += OnPlayerChangeHandled;
        ApplyStashedGameDataState.StashedGameDataApplied += OnStashedGameDataApplied;
    }

    protected virtual void DetachListeners()
    {
        TM_Phase.PhaseEnd -= OnPhaseEnd;
        HandleEventState<PlayerChange>.GameStateEventHandled -= OnPlayerChangeHandled;
        ApplyStashedGameDataState.StashedGameDataApplied -= OnStashedGameDataApplied;
    }
    
    /// <summary>
    /// PhaseEnd is static and not filtered by phase, so the end of any TM_Phase resets every player
    /// back to None.
    /// </summary>
    private void OnPhaseEnd(TM_Phase aPhaseEnding)
    {
        for (int i = 0; i < m_PlayerIDs.Count; i++)
        {
            int playerID = m_PlayerIDs[i];
            m_PlayersEndPhaseEventStatus[playerID] = EStatus.None;
        }
    }

    protected void OnGenericEventHandled(TEvent aInput)
    {
        if (IsEndPhaseEvent(aInput))
        {
            m_PlayersEndPhaseEventStatus[aInput.PlayerLocalID] |= EStatus.HasSentGenericEvent;
        }
    }

    private void OnPlayerChangeHandled(PlayerChange aInput)
    {
        int playerID = aInput.LastPlayingPlayerLocalID;
        // A player change is counted only for a player who already sent the end-phase event; one
        // before that is ignored.
        if (!m_PlayersEndPhaseEventStatus[playerID].HasFlags(EStatus.HasSentGenericEvent))
        {
            return;
        }
        
        m_PlayersEndPhaseEventStatus[playerID] |= EStatus.HasSentPlayerChange;
    }
    
    /// <summary>
    /// Walks the events from the stash's event index to the end of the list and removes the flags
    /// those events would have set.
    /// </summary>
    private void OnStashedGameDataApplied(StashGameDataService.StashedGameData aArgs)
    {
        var gameEvents = m_GameState.Base.Events;
        for (int i = aArgs.GameStateEventIndex; i < gameEvents.Count; i++)
        {
            var gameEvent = gameEvents[i];
            if (gameEvent is TEvent && IsEndPhaseEvent((TEvent)gameEvent))
            {
                // Clears only the generic flag; the player's other flags stay as they are.
                m_PlayersEndPhaseEventStatus[gameEvent.PlayerLocalID] &= ~EStatus.HasSentGenericEvent;
            }
            else if (gameEvent is PlayerChange)
            {
                var playerChange = (PlayerChange)gameEvent;
                m_PlayersEndPhaseEventStatus[playerChange.LastPlayingPlayerLocalID] &= ~EStatus.HasSentPlayerChange;
            }
        }
    }
}
