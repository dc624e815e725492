/*
 * Parses SAP date text yyyyMMdd and time text HHmmss into DateTime values, returning
 * default(DateTime) instead of throwing when the date is empty or cannot be parsed.
 */
using System.Globalization;

namespace SapCallService;

public static class StringExtension
{
    public static DateTime SapToDate(this string date)
    {
        if (string.IsNullOrEmpty(date))
        {
            return default;
        }

        return DateTime.TryParseExact(date, "yyyyMMdd", null,
            DateTimeStyles.None, out var sqlDateTime)
            ? sqlDateTime
            : default;
    }

    public static DateTime SapToDateTime(this string? date, string? time)
    {
        if (string.IsNullOrEmpty(date))
        {
            return default;
        }

        var sqlDateTime = DateTime.TryParseExact(date, "yyyyMMdd", null,
            DateTimeStyles.None, out var parsedDate)
            ? parsedDate
            : default;

        if (string.IsNullOrEmpty(time))
        {
            return sqlDateTime;
        }

        var sqlTime = DateTime.TryParseExact(time, "HHmmss", null,
            DateTimeStyles.None, out var parsedTime)
            ? parsedTime
            : default;

        // Only the time of day is added: time "093015" adds 9 hours 30 minutes 15 seconds, and an
        // unparsable time adds nothing.
        return sqlDateTime.Add(sqlTime.TimeOfDay);
    }
}
