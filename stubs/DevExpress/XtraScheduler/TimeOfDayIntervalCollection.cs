// Stand-in for DevExpress (not served by any registry): a list of times of day (the work times of a day).
using System.Collections.ObjectModel;

namespace DevExpress.XtraScheduler
{
    public class TimeOfDayIntervalCollection : Collection<TimeOfDayInterval>
    {
        public void AddRange(System.Collections.Generic.IEnumerable<TimeOfDayInterval> intervals)
        {
            foreach (TimeOfDayInterval interval in intervals) Add(interval);
        }
    }
}
