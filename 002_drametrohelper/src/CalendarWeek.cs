using System;

namespace drametro.helper
{
    /// <summary>
    /// A calendar week in the European sense (ISO 8601): Monday to Sunday, week 1 holds 4 January.
    /// Year is the week's own year, which differs from the calendar year around New Year.
    /// </summary>
    public class CalendarWeek
    {
        public CalendarWeek(int week, int year)
        {
            Week = week;
            Year = year;
        }

        public int Week { get; }
        public int Year { get; }

        /// <summary>The Monday.</summary>
        public DateTime StartDate => DateTimeHelper.CalendarWeekStartEU(Year, Week);

        /// <summary>The Sunday, the week's last day.</summary>
        public DateTime EndDate => StartDate.AddDays(6);

        public CalendarWeek NextWeek => DateTimeHelper.CalendarWeekEU(StartDate.AddDays(7));
    }
}
