using System;

namespace RentaBex.PlayReal.Game.Domain.GameState.Events
{
	/// <summary>
	/// Named by the serializer's model only; no code reads anything from it.
	/// </summary>
	[Serializable]
	public class EventConstants
	{
	}
}
