// Stand-in for DevExpress (not served by any registry): the scheduler's question for the work times of a resource on a day.
using System;

namespace DevExpress.XtraScheduler
{
    public delegate void QueryWorkTimeEventHandler(object sender, QueryWorkTimeEventArgs e);

    public class QueryWorkTimeEventArgs : EventArgs
    {
        public QueryWorkTimeEventArgs(TimeInterval interval, Resource resource)
        {
            Interval = interval;
            Resource = resource;
        }

        public TimeInterval Interval { get; }
        public Resource Resource { get; }

        /// <summary>
        /// Filled by the handler.
        /// </summary>
        public TimeOfDayIntervalCollection WorkTimes { get; } = new TimeOfDayIntervalCollection();
    }
}
