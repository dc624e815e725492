/*
 * Formats dates and times as SAP date text yyyyMMdd and time text HHmmss.
 */
namespace SapCallService;

public static class DateTimeExtension
{
    public static string ToSapDateString(this DateTime input) => input.ToString("yyyyMMdd");
    public static string ToSapTimeString(this DateTime input) => input.ToString("HHmmss");
    /// <summary>
    /// For a TimeSpan, hh is the hours component, so whole days are dropped.
    /// </summary>
    public static string ToSapTimeString(this TimeSpan input) => input.ToString("hhmmss");

    public static (string Date, string Time) ToSapDateTime(this DateTime input)
        => (input.ToString("yyyyMMdd"), input.ToString("HHmmss"));
}
