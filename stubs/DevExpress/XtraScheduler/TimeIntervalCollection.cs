// Stand-in for DevExpress (not served by any registry): the intervals a view shows.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraScheduler
{
    public class TimeIntervalCollection : Collection<TimeInterval>
    {
        /// <summary>Earliest start; MinValue when empty.</summary>
        public DateTime Start => Count == 0 ? DateTime.MinValue : this.Min(i => i.Start);

        /// <summary>Latest (exclusive) end; MinValue when empty.</summary>
        public DateTime End => Count == 0 ? DateTime.MinValue : this.Max(i => i.End);

        public TimeSpan Duration => End - Start;

        /// <summary>From Start to End.</summary>
        public TimeInterval Interval => new TimeInterval(Start, End);
    }
}
