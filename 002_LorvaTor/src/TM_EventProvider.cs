/*
 * Holds the event currently being provided plus flags saying what to do with it; flags can
 * combine, e.g. ToSave | ToHandle is 6.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using UnityEngine;

public class TM_EventProvider
{
	[Flags]
	public enum EStatus
	{
		None = 0,
		ToInput = 1,
		ToSave = 2,
		ToHandle = 4,
	}
	
	public IEvent CurrentEvent { get; set; }
	public EStatus CurrentStatus { get; set; }

	public TM_EventProvider() { }

	public TM_EventProvider(TM_EventProvider aSource)
	{
		Copy(aSource);
	}

	public void Copy(TM_EventProvider aSource)
	{
		// Copies the event through CreateCopy, with null staying null, whereas
		// SetCurrentProvidedEvent stores the caller's reference as is.
		CurrentEvent = aSource.CurrentEvent?.CreateCopy();
		CurrentStatus = aSource.CurrentStatus;
	}

	public void SetCurrentProvidedEvent( IEvent aGameStateEvent, EStatus aStatus )
	{
		this.CurrentEvent = aGameStateEvent;
		this.CurrentStatus = aStatus;
	}

	public void Reset()
	{
		CurrentEvent = null;
		CurrentStatus = EStatus.None;
	}
}
