/*
 * Converts between DateTime and whole seconds since 1970-01-01 by plain subtraction and addition,
 * with no time zone conversion, so the DateTime's Kind plays no part.
 */
using System;

namespace JobManager.SlicerWrapper.Utils
{
    /// <summary>
    /// Unix timestamps (seconds since 1970-01-01) to and from DateTime, without time zone shift.
    /// </summary>
    public static class DateTimeExtensions
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1);

        public static ulong ToUnixTimestamp(this DateTime dateTime)
        {
            if (dateTime < UnixEpoch)
            {
                throw new ArgumentOutOfRangeException(nameof(dateTime), dateTime, "The date is earlier than 1970-01-01.");
            }

            // The cast truncates fractions: 1970-01-01 00:01:30.900 is 90.9 seconds after the
            // epoch and gives 90.
            return (ulong)(dateTime - UnixEpoch).TotalSeconds;
        }

        public static DateTime FromUnixTimestamp(this ulong timestamp)
        {
            return UnixEpoch.AddSeconds(timestamp);
        }
    }
}
