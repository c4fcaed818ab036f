/*
 * One persistent block of working hours, stored as a weekday number plus start and end hours, that
 * belongs to an LCTimeTable. Day holds the same weekday numbers that LCTimeTable.WorkTimes
 * compares with DateTimeHelper.DayOfWeekEU.
 */
using DevExpress.Xpo;
using DevExpress.XtraScheduler;
using System;

namespace drametro.scheduler.desktop
{
	using Session = DevExpress.Xpo.Session;
	internal class LCWorkTime : XPObject, ILCDefaultObject
	{
		[Association("LCTimeTable_LCWorkTime"), Persistent("FK_LCTimeTable")]
		public LCTimeTable LCTimeTable;

		public int Day;
		public double Start;
		public double End;

		public LCWorkTime(UnitOfWork session) : base(session) { }

        /// <summary>
        /// Create a worktime object for the specified weekday and TimeOfDayInterval.
        /// </summary>
        public LCWorkTime(Session session, int day, TimeOfDayInterval timeOfDayInterval)
			: base(session)
		{
			Day = day;
			// Times are kept as fractional hours, so 8:30 is stored as 8.5, and the
			// TimeOfDayInterval property converts them back with TimeSpan.FromHours.
			Start = timeOfDayInterval.Start.TotalHours;
			End = timeOfDayInterval.End.TotalHours;
		}

        /// <summary>
        /// Create a worktime object for the specified weekday and hours.
        /// </summary>
        public LCWorkTime(Session session, int day, double beginn, double ende)
            : base(session)
        {
            Day = day;
            Start = beginn;
            End = ende;
        }

        public bool IsDefault { get { return LCTimeTable != null && LCTimeTable.IsDefault; } }

		public TimeOfDayInterval TimeOfDayInterval => new TimeOfDayInterval(TimeSpan.FromHours(Start), TimeSpan.FromHours(End));

		public override string ToString()
		{
			return string.Format("{0}:{1}-{2}", Day, TimeSpan.FromHours(Start), TimeSpan.FromHours(End));
		}
	}
}
