/*
 * Shared conversions.
 */
using System;

public static class Common
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    // A time as Java keeps it: milliseconds since 1970-01-01 UTC.
    public static long ConvertJavaTimeStamp(DateTime _time)
    {
        return (long)(_time.ToUniversalTime() - Epoch).TotalMilliseconds;
    }
}
