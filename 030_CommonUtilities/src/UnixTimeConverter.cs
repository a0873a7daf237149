namespace Common.Utilities;

public static class UnixTimeConverter
{
    /// <summary>
    /// Get Unix Timestamp. (Seconds since 1/1/1970)
    /// </summary>
    public static uint GetUnixTimestamp(DateTime time)
    {
        // The epoch has Kind Unspecified; subtraction ignores Kind, so the UTC time is measured
        // against midnight 1970. Times before 1970 or after 2106 do not fit a uint.
        return (uint)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
    }

    /// <summary>
    /// Get Current Unix Timestamp. (Seconds since 1/1/1970)
    /// </summary>
    public static uint GetCurrentUnixTimestamp()
    {
        return GetUnixTimestamp(System.DateTime.Now);
    }

    /// <summary>
    /// Gets a time from a Unix timestamp.
    /// </summary>
    /// <returns>DateTime</returns>
    public static DateTime GetTimeFromUnixTimestamp(uint unixTimestamp)
    {
        DateTime result = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // The result is UTC; call ToLocalTime for local display.
        return result.AddSeconds(unixTimestamp);
    }

    /// <summary>
    /// Gets a time from a Unix timestamp.
    /// </summary>
    /// <returns>DateTime</returns>
    public static DateTime GetTimeFromUnixTimestamp(long unixTimestamp)
    {
        DateTime result = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return result.AddSeconds(unixTimestamp);
    }
}
