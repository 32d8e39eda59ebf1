using System;

namespace IxbeBex.Utilities;

/// <summary>
/// The class name keeps its callers' spelling.
/// </summary>
public static class DateTimeUtilties
{
    /// <summary>
    /// Takes milliseconds since 1970-01-01 UTC, as Android's build and install times are given,
    /// and returns the local time.
    /// </summary>
    public static DateTime UnixTimeStampToDateTime(long unixTimeStampMilliseconds)
    {
        return DateTimeOffset.FromUnixTimeMilliseconds(unixTimeStampMilliseconds).LocalDateTime;
    }
}
