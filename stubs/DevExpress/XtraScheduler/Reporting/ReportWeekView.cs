// Stand-in for DevExpress (not served by any registry): a report view of weeks (from the culture's first day of the
// week); a week is printed on WeekPageCount sections, its days shared out over them in order.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DevExpress.XtraScheduler.Reporting
{
    public class ReportWeekView : ReportViewBase
    {
        public int WeekPageCount { get; set; } = 1;

        protected override IEnumerable<TimeInterval> pSplit(TimeInterval interval)
        {
            int days = (int)Math.Ceiling(7.0 / Math.Max(1, WeekPageCount));
            DateTime week = interval.Start.Date;
            week = week.AddDays(-(((int)week.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7));
            for (; week < interval.End; week = week.AddDays(7))
                for (int first = 0; first < 7; first += days)
                    yield return new TimeInterval(week.AddDays(first), week.AddDays(Math.Min(7, first + days)));
        }
    }
}
