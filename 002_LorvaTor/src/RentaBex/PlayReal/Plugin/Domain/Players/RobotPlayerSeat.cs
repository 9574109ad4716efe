using System;

namespace RentaBex.PlayReal.Plugin.Domain.Players
{
	/// <summary>
	/// A seat played by the computer.
	/// </summary>
	[Serializable]
	public class RobotPlayerSeat : IPlayerSeat
	{
	}
}
