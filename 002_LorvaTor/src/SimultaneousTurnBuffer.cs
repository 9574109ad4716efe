/*
 * Holds at most one event: buffering overwrites it, and Consume hands it out once, returning null
 * until refilled.
 */
using RentaBex.PlayReal.Plugin.Domain.GameState;
using UnityEngine;

public class SimultaneousTurnBuffer
{
	public IEvent BufferedEvent { get; private set; }

	public void BufferEvent(IEvent aHandledEvent)
	{
		BufferedEvent = aHandledEvent;
	}

	public IEvent Consume()
	{
		IEvent eventToConsume = BufferedEvent;
		BufferedEvent = null;
		return eventToConsume;
	}
}
