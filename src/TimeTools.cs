/*
 * Time helpers for saved times and countdown labels. Times are saved as round-trip ISO 8601 text
 * ("o" format, culture-free, kind kept), so ConvertStringToDateTime(ConvertDateTimeToString(t))
 * gives t back; other date text, such as event end dates from the server, is parsed as invariant
 * culture, and unreadable text gives default(DateTime).
 */
using System;
using System.Globalization;

public static class TimeTools
{
    public static string ConvertDateTimeToString(DateTime dateTime)
    {
        return dateTime.ToString("o", CultureInfo.InvariantCulture);
    }

    public static DateTime ConvertStringToDateTime(string dateTimeString)
    {
        DateTime result;
        if (DateTime.TryParseExact(dateTimeString, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result))
        {
            return result;
        }
        if (DateTime.TryParse(dateTimeString, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result))
        {
            return result;
        }
        return default(DateTime);
    }

    /// <summary>
    /// Formats a number of seconds: {0} is the hours, {1} the minutes of the hour and {2} the
    /// seconds of the minute, each written with digitFormat. For example 3725 seconds give
    /// "01:02:05" with the defaults, and "1h 2m" with "{0}h {1}m" and "0". Negative times show as
    /// zero.
    /// </summary>
    public static string ConvertSecondsToStringFormat(double seconds, string format = "{0}:{1}:{2}", string digitFormat = "00")
    {
        long total = (long)Math.Floor(Math.Max(0d, seconds));
        long hours = total / 3600;
        long minutes = (total % 3600) / 60;
        long secs = total % 60;
        return string.Format(format,
            hours.ToString(digitFormat, CultureInfo.InvariantCulture),
            minutes.ToString(digitFormat, CultureInfo.InvariantCulture),
            secs.ToString(digitFormat, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Seconds left of a duration of durationSeconds started at startTime, as of now; negative once
    /// it is over.
    /// </summary>
    public static double GetTimeRemaining(double durationSeconds, DateTime startTime, DateTime now)
    {
        return durationSeconds - (now - startTime).TotalSeconds;
    }
}
