/*
 * Calendar helpers for Monday-based weeks, where week 1 is the week containing 4 January, for
 * rounding and truncating on ticks, and for holidays. Holiday tables are built per year and region
 * and cached in a static dictionary under a lock. NextWorkDay draws on that cache for each year it
 * walks through, and the Austrian table also uses GetNthWeekdayInMonth.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace drametro.helper
{
  public static class DateTimeHelper
  {
    public static int DayOfWeekEU(DateTime date)
    {
      // Maps Sunday=0..Saturday=6 to Monday=1..Sunday=7: Sunday gives (0+6)%7+1=7 and Monday gives
      // (1+6)%7+1=1.
      return (((int)date.DayOfWeek + 6) % 7) + 1;
    }

    /// <summary>
    /// Calculates the European calendar week based on the date
    /// The date is adjusted automatically if it is the last few days of the year
    /// And belongs to the next year in the european sense
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public static CalendarWeek CalendarWeekEU(DateTime date)
    {
      int year = date.Year;
      DateTime firstMonday = CalendarWeekFirstMondayEU(year);
      DateTime firstMondayOfNextYear = CalendarWeekFirstMondayEU(year + 1);

      // check to see if it belongs to next year
      if (date >= firstMondayOfNextYear)
      {
        return new CalendarWeek(1, year + 1);
      }

      // Whole weeks since the first Monday, plus one: a date 10 days after it gives 10/7+1 = week
      // 2.
      if (date >= firstMonday) return new CalendarWeek((date.Subtract(firstMonday).Days / 7) + 1, year);

      // Dates before the year's first Monday fall in the last week of the previous year, numbered
      // by that year's week count.
      return new CalendarWeek(CalendarWeekCountEU(year - 1), year - 1);
    }

    public static DateTime CalendarWeekFirstMondayEU(int year)
    {
      DateTime date = new DateTime(year, 1, 4);
      int dayOfWeek = DayOfWeekEU(date);
      // Steps back to the Monday of 4 January's week. If 4 January is a Thursday (4), AddDays(-3)
      // gives 1 January.
      DateTime firstMonday = date.AddDays(1 - dayOfWeek);

      return firstMonday;
    }

    public static DateTime CalendarWeekStartEU(int year, int calendarWeek)
    {
      DateTime firstMonday = CalendarWeekFirstMondayEU(year);
      // Nothing limits calendarWeek, so 0 or a number past the year's count gives a Monday outside
      // that year.
      DateTime weekStart = firstMonday.AddDays((calendarWeek - 1) * 7);
      return weekStart;
    }

    public static DateTime CalendarWeekStartEU(CalendarWeek calendarWeek)
    {
      return CalendarWeekStartEU(calendarWeek.Year, calendarWeek.Week);
    }

    public static int CalendarWeekCountEU(int year)
    {
      DateTime firstMonday = CalendarWeekFirstMondayEU(year);
      DateTime firstMondayOfNextYear = CalendarWeekFirstMondayEU(year + 1);
      var days = firstMondayOfNextYear.Subtract(firstMonday);
      // Consecutive first Mondays lie 364 or 371 days apart, giving 52 or 53 weeks.
      return days.Days / 7;
    }

    private static int DayCount(int year)
    {
      GregorianCalendar cal = new GregorianCalendar();
      return cal.GetDaysInYear(year);
    }

    /// <summary>
    /// Returns the quarter of the year (1-4)
    /// </summary>
    /// <returns></returns>
    public static int GetQuarter(DateTime date)
    {
      return QuarterInfo.GetQuarter(date);
    }

    public static bool SameTime(DateTime date1, DateTime date2)
    {
      // Compares only hour, minute and second, ignoring the date and sub-second parts.
      return (date1.Hour == date2.Hour && date1.Minute == date2.Minute && date1.Second == date2.Second);
    }

    public static bool SameDate( DateTime date1, DateTime date2 )
    {
      // Both the calendar date and the hour, minute and second must match. Milliseconds are
      // ignored.
      return date1.Date.Equals( date2.Date ) && DateTimeHelper.SameTime( date1, date2 );
    }

    public static DateTime ToTime( DateTime date )
    {
      // Keeps only hour and minute, placed on 1 January of year 1 with Kind Unspecified.
      return new DateTime( 1, 1, 1, date.Hour, date.Minute, 0 );
    }

    public static DateTime TrimSeconds(DateTime date)
    {
      return new DateTime( date.Year, date.Month, date.Day, date.Hour, date.Minute, 0 );
    }

    /// <summary>
    /// Truncates a date for a specific resolution, i.e. a time resolution for nodes
    /// With resolution always given in Ticks; without one, to whole seconds
    /// </summary>
    /// <param name="date"></param>
    /// <param name="resolution"></param>
    /// <returns></returns>
    public static DateTime Truncate(this DateTime date, long resolution = TimeSpan.TicksPerSecond)
    {
      // Rounds down to a multiple of resolution counted from tick zero and keeps Kind. With
      // 15-minute ticks, 10:07 becomes 10:00. A resolution of zero throws DivideByZeroException.
      return new DateTime(date.Ticks - (date.Ticks % resolution), date.Kind);
    }

    public static bool IsBeginOfHour( DateTime time )
    {
      // True only at an exact hour with zero minutes, seconds and sub-second ticks.
      return time.Ticks % TimeSpan.TicksPerHour == 0;
    }

    public static DateTime Min( DateTime date1, DateTime date2 )
    {
      return (date1 < date2) ? date1 : date2;
    }

    public static DateTime Max( DateTime date1, DateTime date2 )
    {
      return (date1 > date2) ? date1 : date2;
    }

    public static DateTime Ceil(DateTime date, TimeSpan span, TimeSpan baseTimeOfDay)
    {
      // Aligns to span counted from baseTimeOfDay on the date's own day. With span 15 min and base
      // 00:05, 10:07 is 602 minutes past the base, remainder 2, so 13 are added, giving 10:20. The
      // result has Kind Unspecified.
      return new DateTime(Ceil(date.Ticks, span.Ticks, (date.Date + baseTimeOfDay).Ticks));
    }

    public static DateTime Ceil(DateTime date, TimeSpan span)
    {
      return new DateTime(Ceil(date.Ticks, span.Ticks));
    }

    internal static long Ceil(long date, long span, long baseDate)
    {
      if (span <= 0) throw new ArgumentException("span: " + span);

      // A base later than the date falls back to tick zero.
      if (baseDate > date)
        baseDate = 0;

      var delta = date - baseDate;
      var remainder = (delta % span);
      if (remainder != 0)
      {
        var toAdd = span - remainder;
        // If rounding up would reach or pass DateTime.MaxValue, the value is rounded down instead
        // so it stays a valid tick count.
        if (DateTime.MaxValue.Ticks - date <= toAdd)
          delta -= remainder;
        else
          delta += toAdd;
      }

      return delta + baseDate;
    }

    internal static long Ceil(long date, long span)
    {
      if (span <= 0) throw new ArgumentException("span: " + span);

      // Aligns from tick zero, so a one-hour span turns 10:07 into 11:00, while an exact multiple
      // is returned unchanged.
      var remainder = (date % span);
      if (remainder != 0)
      {
        var toAdd = span - remainder;
        if (DateTime.MaxValue.Ticks - date <= toAdd)
          date -= remainder;
        else
          date += toAdd;
      }

      return date;
    }

    public static DateTime SafeConvertToDateTime( object arg )
    {
      // Parses with the current culture. Text that TryParse rejects leaves r at its default,
      // DateTime.MinValue.
      DateTime.TryParse( String.IfNull( arg, false ), out var r );
      return r;
    }

    public static SpecialDaysOfYear GetSpecialDaysOfYear(int year, RegionInfo regionInfo = null)
    {
      if (regionInfo==null)
        regionInfo = new RegionInfo("AT");

      // Key combines the year and two-letter code, for example "2024-AT".
      var yearKey = $"{year}-{regionInfo.TwoLetterISORegionName}";

      // The lock makes check, build and add one step, so concurrent callers get one shared table
      // per key.
      lock (_SpecialDayCache)
      {
        if (!_SpecialDayCache.ContainsKey(yearKey)) { _SpecialDayCache.Add(yearKey, pCreateSpecialDaysOfYear(year, regionInfo)); }
        return _SpecialDayCache[yearKey];
      }
    }
    private static readonly Dictionary<string, SpecialDaysOfYear> _SpecialDayCache = new Dictionary<string, SpecialDaysOfYear>();

    private static SpecialDaysOfYear pCreateSpecialDaysOfYear(int year, RegionInfo regionInfo)
    {
      var r = new SpecialDaysOfYear(year);

      // Austria gets the fixed Western and Catholic days plus its own list. Other regions whose
      // currency English name is "Euro" get only the first two. Every other region gets an empty
      // table.
      if (regionInfo.TwoLetterISORegionName == "AT")
      {
        r.AddFixedWesternSpecialDays(year);
        r.AddCatholicSpecialDays(year);

        r.Add(new SpecialDay(SpecialDay.Type.StateHoliday, "Staatsfeiertag", new DateTime(year, 5, 1), true, true));
        r.Add(new SpecialDay(SpecialDay.Type.NationalHoliday, "Nationalfeiertag", new DateTime(year, 10, 26), true, true));
        r.Add(new SpecialDay(SpecialDay.Type.StJosephsDay, "Hl. Josef", new DateTime(year, 3, 19), false, false));
        r.Add(new SpecialDay(SpecialDay.Type.StFloriansDay, "Hl. Florian", new DateTime(year, 5, 4), false, false));
        r.Add(new SpecialDay(SpecialDay.Type.StRupertsDay, "Hl. Rupert", new DateTime(year, 9, 24), false, false));
        r.Add(new SpecialDay(SpecialDay.Type.StMartinsDay, "Hl. Martin", new DateTime(year, 11, 11), false, false));
        r.Add(new SpecialDay(SpecialDay.Type.StLeopoldsDay, "Hl. Leopold", new DateTime(year, 11, 15), false, false));
        // Mother's Day is the second Sunday of May and Father's Day the second Sunday of June.
        r.Add(new SpecialDay(SpecialDay.Type.MothersDay, "Muttertag", GetNthWeekdayInMonth(year, 5, DayOfWeek.Sunday, 2), true, false));
        r.Add(new SpecialDay(SpecialDay.Type.FathersDay, "Vatertag", GetNthWeekdayInMonth(year, 6, DayOfWeek.Sunday, 2), true, false));
      }
      else if (regionInfo.CurrencyEnglishName == "Euro")
      {
        r.AddFixedWesternSpecialDays(year);
        r.AddCatholicSpecialDays(year);
      }

      return r;
    }

    public static DateTime GetCatholicEasterDate(int year)
    {
      int gZahl = year % 19;
      int jahrhundert = year / 100;
      int monddrehung = (jahrhundert - jahrhundert / 4 - (8 * jahrhundert + 13) / 25 + 19 * gZahl + 15) % 30;
      int ea = monddrehung - (monddrehung / 28 * (1 - (monddrehung / 28) * (29 / (monddrehung + 1)) * ((21 - gZahl) / 11)));
      // For 2024, year%19=10 and the century is 20. That gives 214%30=4, ea=4, and a day of
      // 4-(2521%7)+28=31, so Easter falls on 31 March.
      int day = ea - ((year + year / 4 + ea + 2 - jahrhundert + jahrhundert / 4) % 7) + 28;

      int month = (day <= 31) ? 3 : 4;
      // Day numbers above 31 continue into April, so 35 becomes 4 April.
      day = (day <= 31) ? day : day - 31;

      return new DateTime(year, month, day);
    }

    public static DateTime NextWorkDay(DateTime date, RegionInfo regionInfo = null)
    {
      // Time of day is dropped. A date that is already a work day is returned as is.
      DateTime nextWorkDay = new DateTime(date.Year, date.Month, date.Day);
      // Each step looks up the table for the current date's year, so a walk past 31 December uses
      // the next year's holidays.
      while( nextWorkDay.DayOfWeek == DayOfWeek.Saturday || nextWorkDay.DayOfWeek == DayOfWeek.Sunday || GetSpecialDaysOfYear( nextWorkDay.Year, regionInfo ).IsHoliday( nextWorkDay ) )
        nextWorkDay = nextWorkDay.AddDays( 1 );

      return nextWorkDay;
    }

    public static DateTime NextDayOfWeek(this DateTime value, DayOfWeek day)
    {
      var result = value.AddDays(1);
      // Starting one day later makes the result strictly after value. Asking for Monday on a
      // Monday gives the following Monday.
      return result.AddDays((day - result.DayOfWeek + 7) % 7);
    }

    public static DateTime PreviousDayOfWeek(this DateTime value, DayOfWeek day)
    {
      var result = value.AddDays(-7);
      // Starting 7 days back gives a date within the previous 7 days. On a Wednesday, asking for
      // Monday steps back 7 and adds (1-3+7)%7=5, landing two days earlier.
      return result.AddDays((day - result.DayOfWeek + 7) % 7);
    }

    public static DateTime GetNthWeekdayInMonth( int year, int month, DayOfWeek dayOfWeek, int nthWeekday )
    {
      var weekdayCount = 0;

      // Starts the day before the 1st so the first loop step tests the 1st. A count larger than
      // the month holds continues into the next month.
      DateTime nthWeekdayInMonth = new DateTime( year, month, 1 ).AddDays( -1 );
      while( weekdayCount < nthWeekday )
      {
        nthWeekdayInMonth = nthWeekdayInMonth.AddDays( 1 );
        if( nthWeekdayInMonth.DayOfWeek == dayOfWeek )
          weekdayCount++;
      }

      return nthWeekdayInMonth;
    }

    public static string FormatISO8601( this DateTime value, bool includeTime = true )
    {
      // No fractional seconds or time zone designator are written, whatever the Kind.
      if ( includeTime )
        return string.Format("{0:yyyy-MM-ddTHH:mm:ss}", value);

      return string.Format("{0:yyyy-MM-dd}", value);
    }

  }
}
