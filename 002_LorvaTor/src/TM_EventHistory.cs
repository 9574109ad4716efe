/*
 * Keeps an ordered history of game-state events tagged Requested and/or Handled, and records for
 * each generation number the history length after that generation's latest registration. Those end
 * positions cut the flat list into per-generation slices: a generation's events run from the
 * previous generation's end up to its own. Events are matched by Time, PlayerLocalID and
 * ProxyPlayerLocalID rather than by reference, so a handled event object can update the entry of
 * its earlier request.
 */
using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor;
using UnityEngine;

public class TM_EventHistory 
{
	/// <summary>
	/// Flags, so an entry that was requested and later handled holds both bits, value 3.
	/// </summary>
	[Flags]
	public enum EStatus
	{
		None = 		0x0,
		Requested = 0x1,
		Handled = 	0x2,
	}

	private class EventHistoryStatus
	{
		public IEvent GameStateEvent;
		public EStatus Status = EStatus.None;

		public EventHistoryStatus(IEvent aGameStateEvent, EStatus aStatus)
		{
			GameStateEvent = aGameStateEvent;
			Status = aStatus;
		}
		
		/// <summary>
		/// Dereferences both sides, so neither the entry nor the event may be null.
		/// </summary>
		public static bool operator ==(EventHistoryStatus aEventStatus, IEvent aEvent)
		{
			return aEventStatus.GameStateEvent.Time == aEvent.Time && aEventStatus.GameStateEvent.PlayerLocalID == aEvent.PlayerLocalID && aEventStatus.GameStateEvent.ProxyPlayerLocalID == aEvent.ProxyPlayerLocalID;
		}
		
		public static bool operator !=(EventHistoryStatus aEventStatus, IEvent aEvent)
		{
			return aEventStatus.GameStateEvent.Time != aEvent.Time || aEventStatus.GameStateEvent.PlayerLocalID != aEvent.PlayerLocalID || aEventStatus.GameStateEvent.ProxyPlayerLocalID != aEvent.ProxyPlayerLocalID;
		}
		
		public static bool operator ==(IEvent aEvent, EventHistoryStatus aEventStatus)
		{
			return aEventStatus == aEvent;
		}
		
		public static bool operator !=(IEvent aEvent, EventHistoryStatus aEventStatus)
		{
			return aEventStatus != aEvent;
		}
	}

	/// <summary>
	/// Maps a generation number to the exclusive end index of its slice in m_EventHistory.
	/// </summary>
	private Dictionary<int, int> HistoryLastIndexPerGenerations = new Dictionary<int, int>();
	private List<EventHistoryStatus> m_EventHistory = new List<EventHistoryStatus>();

	public void Reset()
	{
		HistoryLastIndexPerGenerations.Clear();
		m_EventHistory.Clear();
	}

	public void RegisterHandledEvent(IEvent aGameStateEvent, int aGenerationNumber)
	{
		// True means still searching; the first match clears it, which also ends the loop.
		bool eventFound = true;
		// Scans from newest to oldest so the most recent matching entry is the one updated.
		for (int i = m_EventHistory.Count - 1; i >= 0 && eventFound; i--)
		{
			EventHistoryStatus eventStatus = m_EventHistory[i];
			if (aGameStateEvent == eventStatus)
			{
				// Keeps the newer event object and adds Handled to the existing bits, so Requested
				// becomes Requested | Handled.
				eventStatus.GameStateEvent = aGameStateEvent;
				eventStatus.Status |= EStatus.Handled;
				eventFound = false;  // Break loop if found
			}
		}

		if (eventFound)
		{
			EventHistoryStatus newEventStatus = new EventHistoryStatus(aGameStateEvent, EStatus.Handled);
			m_EventHistory.Add(newEventStatus);
		}

		// Records the history length as an exclusive end: after three entries, generation 2 maps
		// to 3. This runs even when an existing entry was only updated.
		HistoryLastIndexPerGenerations[aGenerationNumber] = m_EventHistory.Count;
	}

	public void RegisterRequestedEvent(IEvent aGameStateEvent, int aGenerationNumber)
	{
		// Always appends, even when a matching event is already in the history.
		EventHistoryStatus newEventStatus = new EventHistoryStatus(aGameStateEvent, EStatus.Requested);
		m_EventHistory.Add(newEventStatus);

		HistoryLastIndexPerGenerations[aGenerationNumber] = m_EventHistory.Count;
	}

	public List<IEvent> GetGenerationEventHistory(int aGenerationNumber, EStatus aStatus)
	{
		if (m_EventHistory.Count <= 0)
		{
			return new List<IEvent>();
		}

		// The slice starts where generation n - 1 ended, or at 0 when no end is recorded for it.
		// Example: generation 1 ends at 2 and generation 2 at 5, so generation 2 reads indices 2,
		// 3 and 4.
		int previousHistoryIndex = aGenerationNumber - 1;
		int eventStartIndex = HistoryLastIndexPerGenerations.ContainsKey(previousHistoryIndex) ? HistoryLastIndexPerGenerations[previousHistoryIndex] : 0;
		// Returns an empty list if the generation never registered an event while the
		// history is not empty.
		int historyLastIndex;
		if (!HistoryLastIndexPerGenerations.TryGetValue(aGenerationNumber, out historyLastIndex))
		{
			return new List<IEvent>();
		}

		List<IEvent> events = new List<IEvent>(historyLastIndex - eventStartIndex);
		for (int i = eventStartIndex; i < historyLastIndex; i++)
		{
			EventHistoryStatus eventStatus = m_EventHistory[i];
			if (eventStatus.Status.HasFlags(aStatus))
			{
				events.Add(eventStatus.GameStateEvent);
			}
		}

		return events;
	}

	/// <summary>
	/// Same slicing as the status overload, but filters by runtime type TEvent and ignores the
	/// status bits.
	/// </summary>
	public List<TEvent> GetGenerationEventHistory<TEvent>(int aGenerationNumber) where TEvent : IEvent
	{
		if (m_EventHistory.Count <= 0)
		{
			return new List<TEvent>();
		}

		int previousHistoryIndex = aGenerationNumber - 1;
		int eventStartIndex = HistoryLastIndexPerGenerations.ContainsKey(previousHistoryIndex) ? HistoryLastIndexPerGenerations[previousHistoryIndex] : 0;
		int historyLastIndex;
		if (!HistoryLastIndexPerGenerations.TryGetValue(aGenerationNumber, out historyLastIndex))
		{
			return new List<TEvent>();
		}

		List<TEvent> events = new List<TEvent>(historyLastIndex - eventStartIndex);
		for (int i = eventStartIndex; i < historyLastIndex; i++)
		{
			IEvent gameStateEvent = m_EventHistory[i].GameStateEvent;
			if (gameStateEvent is TEvent eventToReturn)
			{
				events.Add(eventToReturn);
			}
		}

		return events;
	}

	/// <summary>
	/// Searches the whole history across all generations, oldest first, matching by the three event
	/// keys and checking Status with HasFlags.
	/// </summary>
	public bool HasEventWithStatus(IEvent aEventToCheck, EStatus aStatus)
	{
		for (int i = 0; i < m_EventHistory.Count; i++)
		{
			EventHistoryStatus eventStatus = m_EventHistory[i];
			if (eventStatus == aEventToCheck && eventStatus.Status.HasFlags(aStatus))
			{
				return true;
			}
		}
		
		return false;
	}
}
