// Stand-in for DevExpress (not served by any registry): a report view of days: a section of VisibleDayCount days.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraScheduler.Reporting
{
    public class ReportDayView : ReportViewBase
    {
        public int VisibleDayCount { get; set; } = 1;

        protected override IEnumerable<TimeInterval> pSplit(TimeInterval interval)
        {
            int count = Math.Max(1, VisibleDayCount);
            for (DateTime day = interval.Start.Date; day < interval.End; day = day.AddDays(count))
                yield return new TimeInterval(day, day.AddDays(count));
        }
    }
}
