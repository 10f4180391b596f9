/*
 * Returns the current Unix time in whole seconds by converting local time to UTC and dividing the
 * tick difference from 1970-01-01 by ticks per second, which truncates the result.
 */
using UnityEngine;
using System;

public class TimeServiceImpl : Singleton<TimeServiceImpl>, TimeService
{
    public long GetUnixTime()
    {
        return UnixTimestampFromDateTime(DateTime.Now);
    }

    private long UnixTimestampFromDateTime(DateTime date)
    {
        date = date.ToUniversalTime();
        long unixTimestamp = date.Ticks - new DateTime(1970, 1, 1).Ticks;
        unixTimestamp /= TimeSpan.TicksPerSecond;
        return unixTimestamp;
    }
}
