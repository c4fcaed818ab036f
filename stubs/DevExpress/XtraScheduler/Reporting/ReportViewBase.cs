// Stand-in for DevExpress (not served by any registry): the view of a scheduler report: how the printed interval is
// cut into sections (one page each) and how many resources a page holds.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.XtraScheduler.Reporting
{
    public abstract class ReportViewBase : Component
    {
        /// <summary>The resources of one page; 0: all on one page.</summary>
        public int VisibleResourceCount { get; set; } = 1;

        /// <summary>The sections of the interval, each cut to it; empty ones left out.</summary>
        internal IEnumerable<TimeInterval> pSections(TimeInterval interval)
        {
            foreach (TimeInterval section in pSplit(interval))
            {
                DateTime start = section.Start < interval.Start ? interval.Start : section.Start;
                DateTime end = section.End > interval.End ? interval.End : section.End;
                if (start < end) yield return new TimeInterval(start, end);
            }
        }

        /// <summary>The sections that cover the interval, from its first day on.</summary>
        protected abstract IEnumerable<TimeInterval> pSplit(TimeInterval interval);
    }

    public class ReportViewCollection : Collection<ReportViewBase>
    {
    }
}
