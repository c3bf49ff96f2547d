/*
 * Gives the current UTC time as Unix milliseconds.
 */
using System;

public class DateUtil
{
    public static long NowMllSec
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
    }
}
