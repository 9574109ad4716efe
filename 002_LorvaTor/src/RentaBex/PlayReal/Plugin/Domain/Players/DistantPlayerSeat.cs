using System;

namespace RentaBex.PlayReal.Plugin.Domain.Players
{
	/// <summary>
	/// A seat played by a player on another device.
	/// </summary>
	[Serializable]
	public class DistantPlayerSeat : IPlayerSeat
	{
	}
}
