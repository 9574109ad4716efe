/// <summary>
/// How finely Player.GetClockString writes the time left on a player's clock.
/// </summary>
public enum EClockStringType
{
	HourMinSec,
	DayHourMinSecHighest,
	WeekDayHourSecTwoHighest,
}
