/*
 * Converts times between UTC and the device's local time zone.
 */
using System;

namespace PrisaVia.Extensions
{
    public static class DateTimeExtensions
    {
        public static TimeZoneInfo LocalTimezone()
        {
            return TimeZoneInfo.Local;
        }

        public static DateTime FromUtcToLocalApiTime(this DateTime dateTime)
        {
            // ConvertTimeFromUtc throws for a Local kind, so the kind is cleared first and the
            // value is read as UTC.
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), LocalTimezone());
        }

        public static DateTime FromLocalApiTimeToUtc(this DateTime dateTime)
        {
            // Clearing the kind avoids the throw for Utc input, and the value is read as local
            // time.
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), LocalTimezone());
        }
    }
}
