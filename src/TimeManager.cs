/*
 * Parses stamps in one fixed layout and measures them against the local clock, giving whether a
 * stamp is still ahead or the days, hours and minutes left as display text.
 */
using System;
using System.Globalization;

public static class TimeManager
{
    const string FORMAT = "yyyy/MM/dd-HH:mm:ss.fff";

    public static DateTime ConvertDateTime(string _time)
    {
        // ParseExact throws a FormatException on text in any other layout.
        return DateTime.ParseExact(_time, FORMAT, CultureInfo.InvariantCulture);
    }

    /// <summary>The time left until _time (negative once it has passed).</summary>
    public static TimeSpan CalculationTime(DateTime _time)
    {
        return _time - DateTime.Now;
    }

    /// <summary>True while _time is still ahead.</summary>
    public static bool Compare(string _time)
    {
        return CalculationTime(ConvertDateTime(_time)) > TimeSpan.Zero;
    }

    public static string Expiration_Str(string _time)
    {
        // A past stamp gives negative parts: 90 minutes ago gives 0 days, -1 hours and -30
        // minutes.
        TimeSpan left = CalculationTime(ConvertDateTime(_time));
        return TextManager.Inst.GetText(TextEnum.Expiration_Remain, left.Days, left.Hours, left.Minutes);
    }
}
