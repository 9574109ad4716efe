namespace RentaBex.PlayReal.Plugin.Domain.Players
{
	/// <summary>
	/// A seat at the table: played on this device, by a distant player or by a robot.
	/// </summary>
	public interface IPlayerSeat
	{
	}
}
