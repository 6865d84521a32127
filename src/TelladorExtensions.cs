/*
 * Formats a TimeSpan as minutes:seconds:milliseconds with hours dropped, e.g. 1 m 5 s 250 ms gives
 * "01:05:250".
 */
using System;

public static class TelladorExtensions
{
    public static string ToRaceTimeString(this TimeSpan timeSpan)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
    }
}
