using System;

namespace RentaBex.PlayReal.Plugin.Domain.Players
{
	/// <summary>
	/// A seat played on this device.
	/// </summary>
	[Serializable]
	public class LocalPlayerSeat : IPlayerSeat
	{
	}
}
