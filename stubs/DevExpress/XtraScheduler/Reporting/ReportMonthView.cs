// Stand-in for DevExpress (not served by any registry): a report view of months: a section per calendar month.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraScheduler.Reporting
{
    public class ReportMonthView : ReportViewBase
    {
        protected override IEnumerable<TimeInterval> pSplit(TimeInterval interval)
        {
            for (DateTime month = new DateTime(interval.Start.Year, interval.Start.Month, 1); month < interval.End; month = month.AddMonths(1))
                yield return new TimeInterval(month, month.AddMonths(1));
        }
    }
}
