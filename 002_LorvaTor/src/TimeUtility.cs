/*
 * Converts between DateTime and Unix timestamps in milliseconds, and formats dates for display.
 */
using System;

public static class TimeUtility
{
    public static DateTime UnixTimeStampToDateTime(long aUnixTimeStamp)
    {
        // Unix timestamp is milliseconds past epoch
        DateTime t_Time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // The result is local time, e.g. 0 gives the epoch shifted by the device's UTC offset.
        t_Time = t_Time.AddMilliseconds(aUnixTimeStamp).ToLocalTime();
        
        return t_Time;
    }

    public static string FormatDateTime(DateTime aTime)
    {
        string t_StringFormat = "MM/dd/yyyy - hh:mm";
        return aTime.ToString(t_StringFormat);
    }

    public static long GetCurrentUnixEpochTime()
    {
        var t_Epoh = new DateTime(1970, 1, 1);
        // DateTime subtraction ignores kind, so this yields UTC milliseconds since the epoch.
        return (long) (DateTime.UtcNow - t_Epoh).TotalMilliseconds;
    }
}
