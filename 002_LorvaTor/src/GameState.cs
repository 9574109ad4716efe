/*
 * Keeps a game's event log with a read cursor, and its turn order. SaveEvent appends events.
 * GetNextEvent returns the one at CurrentEventIndex without moving the cursor, which callers
 * advance through ForceSetCurrentEventIndex or the property. Turn order sits in Base.NextPlayers,
 * and CyclePlayers rotates it in place.
 */
using System.Collections.Generic;
using System.Linq;

using RentaBex.PlayReal.Plugin.Domain.GameState;
using System;
using LorvaTor.LoggerModule;
using UnityEngine;


public class GameState
{
    #region attributes
    private GameStateBase m_Base;
    private LorvaTor.EltaVio.GameInfo m_GameInfo;
    #endregion

    #region properties
    public GameStateBase Base
    {
        get
        {
            return m_Base;
        }
        set
        {
            // Replacing the base keeps the current turn order by copying the old NextPlayers onto
            // the incoming state, even over a freshly deserialized one. Nothing is copied on the
            // first assignment or for null.
            if (value != null && m_Base != null)
            {
                value.NextPlayers = m_Base.NextPlayers;
            }
            m_Base = value;
        }
    }

    public int CurrentEventIndex { get; set; }
    #endregion

    #region methods

    public GameState(LorvaTor.EltaVio.GameInfo aGameInfo)
    {
        Base = new GameStateBase();
        Base.Events = new List<IEvent>();

        CurrentEventIndex = 0;
        SetGameInfo(aGameInfo);
    }

    public void SetGameInfo(LorvaTor.EltaVio.GameInfo aGameInfo)
    {
        m_GameInfo = aGameInfo;
    }

    public void ForceSetCurrentEventIndex(int aNewCurrentEventIndex)
    {
        CurrentEventIndex = aNewCurrentEventIndex;
    }

    public void CyclePlayers(int aNextPlayerID)
    {
        CyclePlayers(Base.NextPlayers, aNextPlayerID);
    }

    public void CyclePlayers(List<int> aPlayerList, int aNextPlayerID)
    {
        // Rotates in place until aNextPlayerID is first, e.g. [2,3,1] with ID 1 becomes [1,2,3].
        // The ID must be in the list, because the loop stops only when that ID reaches the front.
        while (aPlayerList[0] != aNextPlayerID)
        {
            aPlayerList.Add(aPlayerList[0]);
            aPlayerList.RemoveAt(0);
        }
    }

    public void SaveEvent(IEvent aEvent)
    {
        // Logs just the last part of the full type name.
        LorvaTor.LoggerModule.Logger.Log("Adding event of type " + aEvent.GetType().ToString().Split('.').Last() + " in event queue of GameState.", ELogType.OnlineDebug);

        Base.Events.Add(aEvent);
    }

    /// <summary>
    /// Get last stored event.
    /// </summary>
    /// <typeparam name="T">Type of the event to get</typeparam>
    /// <returns>the last event of this kind</returns>
    public T GetLastEvent<T>() where T : IEvent
    {
        if (Base.Events == null)
            return default( T );

        T lastEvent = (T) Base.Events.LastOrDefault( ievent => ievent is T );

        if (lastEvent == null)
            return default( T );

        return lastEvent;
    }

    public int GetEventCount<T>() where T : IEvent
    {
        if (Base.Events == null)
            return 0;

        return Base.Events.Count( ievent => ievent is T );
    }

    public IEvent GetNextEvent()
    {
        if (Base.Events == null)
        {
            return null;
        }

        IEvent retEvent = null;
        if (HasPendingEvent())
        {
            retEvent = Base.Events[CurrentEventIndex];
        }

        return retEvent;
    }

    public int GetWaitingEventCount()
    {
        // Clamped so that a cursor past the end gives 0, e.g. 3 events at index 5 give 0, not -2.
        return Mathf.Max(0, Base.Events.Count - CurrentEventIndex);
    }

    public bool HasPendingEvent()
    {
        return CurrentEventIndex < Base.Events.Count;
    }

    public void SetStartingPlayerOrder(List<int> aStartingPlayerOrder )
    {
        Base.NextPlayers = new List<int>(aStartingPlayerOrder);
    }

    #endregion
}
