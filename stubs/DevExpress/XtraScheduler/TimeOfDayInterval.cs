// Stand-in for DevExpress (not served by any registry): an interval [Start, End] of the time of day (work times).
using System;

namespace DevExpress.XtraScheduler
{
    public class TimeOfDayInterval
    {
        public TimeOfDayInterval() : this(TimeSpan.Zero, TimeSpan.Zero) { }

        public TimeOfDayInterval(TimeSpan start, TimeSpan end)
        {
            Start = start;
            End = end;
        }

        public static TimeOfDayInterval Empty => new TimeOfDayInterval();

        public static TimeOfDayInterval Day => new TimeOfDayInterval(TimeSpan.Zero, TimeSpan.FromDays(1));

        public TimeSpan Start { get; set; }

        public TimeSpan End { get; set; }

        public TimeSpan Duration => End - Start;

        public TimeOfDayInterval Clone() => new TimeOfDayInterval(Start, End);

        /// <summary>
        /// The common part; Empty when there is none. Intervals that only touch share their bound.
        /// </summary>
        public static TimeOfDayInterval Intersect(TimeOfDayInterval a, TimeOfDayInterval b)
        {
            var start = a.Start > b.Start ? a.Start : b.Start;
            var end = a.End < b.End ? a.End : b.End;
            return start <= end ? new TimeOfDayInterval(start, end) : Empty;
        }

        /// <summary>
        /// The smallest interval that covers both.
        /// </summary>
        public static TimeOfDayInterval Union(TimeOfDayInterval a, TimeOfDayInterval b)
        {
            var start = a.Start < b.Start ? a.Start : b.Start;
            var end = a.End > b.End ? a.End : b.End;
            return new TimeOfDayInterval(start, end);
        }

        /// <summary>
        /// Overlap of more than a point: intervals that only touch do not count.
        /// </summary>
        public bool IntersectsWithExcludingBounds(TimeOfDayInterval interval) => Start < interval.End && interval.Start < End;

        public override bool Equals(object obj)
        {
            var other = obj as TimeOfDayInterval;
            return other != null && other.Start == Start && other.End == End;
        }

        public override int GetHashCode() => Start.GetHashCode() ^ End.GetHashCode();

        public override string ToString() => $"{Start:hh\\:mm} - {End:hh\\:mm}";
    }
}
