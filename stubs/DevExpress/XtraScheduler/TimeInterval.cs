// Stand-in for DevExpress (not served by any registry): a date-time interval [Start, End) of the scheduler.
using System;

namespace DevExpress.XtraScheduler
{
    public class TimeInterval
    {
        DateTime _Start;
        TimeSpan _Duration;
        bool _AllDay;

        public TimeInterval() : this(DateTime.MinValue, TimeSpan.Zero) { }

        public TimeInterval(DateTime start, DateTime end) : this(start, end - start) { }

        public TimeInterval(DateTime start, TimeSpan duration)
        {
            if (duration < TimeSpan.Zero) throw new ArgumentException("The end lies before the start.");
            _Start = start;
            _Duration = duration;
        }

        public static TimeInterval Empty => new TimeInterval();

        public TimeInterval Clone() => new TimeInterval(_Start, _Duration) { _AllDay = _AllDay };

        /// <summary>
        /// Moving the start keeps the duration.
        /// </summary>
        public DateTime Start
        {
            get { return _Start; }
            set { _Start = value; pNormalizeAllDay(); }
        }

        public DateTime End
        {
            get { return _Start + _Duration; }
            set { Duration = value - _Start; }
        }

        public TimeSpan Duration
        {
            get { return _Duration; }
            set
            {
                if (value < TimeSpan.Zero) throw new ArgumentException("The end lies before the start.");
                _Duration = value;
                pNormalizeAllDay();
            }
        }

        /// <summary>
        /// An all-day interval covers whole days: from midnight to midnight, at least one day.
        /// </summary>
        public bool AllDay
        {
            get { return _AllDay; }
            set { _AllDay = value; pNormalizeAllDay(); }
        }

        /// <summary>
        /// Lies within one calendar day; an end at the following midnight still counts.
        /// </summary>
        public bool SameDay => End <= Start.Date.AddDays(1);

        public bool LongerThanADay => Duration > TimeSpan.FromDays(1);

        public bool Contains(DateTime date) => Start <= date && date < End;

        public bool Contains(TimeInterval interval) => Start <= interval.Start && interval.End <= End;

        /// <summary>
        /// The smallest interval that covers both.
        /// </summary>
        public static TimeInterval Union(TimeInterval a, TimeInterval b)
        {
            var start = a.Start < b.Start ? a.Start : b.Start;
            var end = a.End > b.End ? a.End : b.End;
            return new TimeInterval(start, end);
        }

        void pNormalizeAllDay()
        {
            if (!_AllDay) return;
            var end = _Start + _Duration;
            _Start = _Start.Date;
            var endDate = end == end.Date ? end : end.Date.AddDays(1);
            _Duration = endDate > _Start ? endDate - _Start : TimeSpan.FromDays(1);
        }

        public override bool Equals(object obj)
        {
            var other = obj as TimeInterval;
            return other != null && other.Start == Start && other.Duration == Duration && other.AllDay == AllDay;
        }

        public override int GetHashCode() => Start.GetHashCode() ^ Duration.GetHashCode();

        public override string ToString() => $"{Start:g} - {End:g}";
    }
}
