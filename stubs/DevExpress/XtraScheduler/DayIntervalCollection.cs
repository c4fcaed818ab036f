// Stand-in for DevExpress (not served by any registry): selected day ranges (the date navigator's selection).
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraScheduler
{
    public class DayIntervalCollection : Collection<TimeInterval>
    {
        /// <summary>Earliest start of the intervals; MinValue when empty.</summary>
        public DateTime Start => Count == 0 ? DateTime.MinValue : this.Min(i => i.Start);

        /// <summary>Latest end of the intervals; MinValue when empty.</summary>
        public DateTime End => Count == 0 ? DateTime.MinValue : this.Max(i => i.End);
    }
}
