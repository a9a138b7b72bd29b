/*
 * Handles times as longs whose decimal digits read year, month, day, hour, minute and second,
 * taken from TimeManager.instance.Now(). These values are turned back into DateTime to add seconds
 * or take differences, and the differences are formatted as countdown text.
 */
using System;
using System.Globalization;

public class MonkeyTimer
{
    private const string FORMAT_YMDHMS = "yyyyMMddHHmmss";

    public static long GetTimeYMDHMSLong()
    {
        return ToYMDHMSLong(TimeManager.instance.Now());
    }

    public static string GetTimeFormatYMDHMS()
    {
        return TimeManager.instance.Now().ToString(FORMAT_YMDHMS, CultureInfo.InvariantCulture);
    }

    public static string GetTimeFormatYMDHMSFFF()
    {
        return TimeManager.instance.Now().ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
    }

    public static long NextTimeYMDHMSLong(long _sec)
    {
        return NextTimeYMDHMSLong(_sec, GetTimeYMDHMSLong());
    }

    public static long NextTimeYMDHMSLong(long _sec, long _fromTime)
    {
        return ToYMDHMSLong(ParseYMDHMS(_fromTime).AddSeconds(_sec));
    }

    /// <summary>
    /// Gives the seconds elapsed from the given time until now; the Invert form gives the seconds
    /// from now until the given time, which is negative once that time has passed.
    /// </summary>
    public static long SubTimeYMDHms(long _time)
    {
        return GetSubTotoralSec_YYMMDDHHMMSS(GetTimeYMDHMSLong(), _time);
    }

    public static long SubTimeYMDHmsInvert(long _time)
    {
        return GetSubTotoralSec_YYMMDDHHMMSS(_time, GetTimeYMDHMSLong());
    }

    public static long GetSubTotoralSec_YYMMDDHHMMSS(long _endTime, long _startTime)
    {
        return (long)(ParseYMDHMS(_endTime) - ParseYMDHMS(_startTime)).TotalSeconds;
    }

    public static string TimeFormatYYMMDDHHMMSS_TryParseExact(long _endTime, bool _withDay = false)
    {
        return TimeFormatYYMMDDHHMMSS_TryParseExact(_endTime, GetTimeYMDHMSLong(), _withDay);
    }

    public static string TimeFormatYYMMDDHHMMSS_TryParseExact(long _endTime, long _nowTime, bool _withDay = false)
    {
        return TimeFormatYYMMDDHHMMSS_long(GetSubTotoralSec_YYMMDDHHMMSS(_endTime, _nowTime), _withDay);
    }

    public static string TimeFormatYYMMDDHHMMSS_long(long _sec, bool _withDay)
    {
        // Negative spans clamp to zero. 90061 seconds becomes 1d 01:01:01 when days are requested,
        // or 25:01:01 without days, since the hours then count the whole span.
        TimeSpan _span = TimeSpan.FromSeconds(Math.Max(0, _sec));
        if (_withDay && _span.Days > 0)
        {
            return string.Format("{0}d {1:00}:{2:00}:{3:00}", _span.Days, _span.Hours, _span.Minutes, _span.Seconds);
        }
        return string.Format("{0:00}:{1:00}:{2:00}", (long)_span.TotalHours, _span.Minutes, _span.Seconds);
    }

    private static DateTime ParseYMDHMS(long _time)
    {
        DateTime _dt;
        // A value that does not parse with that pattern becomes DateTime.MinValue, so any
        // difference taken against it is very large rather than an error.
        if (DateTime.TryParseExact(_time.ToString(), FORMAT_YMDHMS, CultureInfo.InvariantCulture, DateTimeStyles.None, out _dt))
        {
            return _dt;
        }
        return DateTime.MinValue;
    }

    private static long ToYMDHMSLong(DateTime _dt)
    {
        // Each field is shifted by a power of ten, so a second of 5 adds 5 and a minute of 30 adds
        // 3000.
        return _dt.Year * 10000000000L + _dt.Month * 100000000L + _dt.Day * 1000000L + _dt.Hour * 10000L + _dt.Minute * 100L + _dt.Second;
    }
}
