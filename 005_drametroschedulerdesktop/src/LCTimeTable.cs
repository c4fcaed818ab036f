using drametro.helper;
using drametro.helper.list;
using DevExpress.Xpo;
using DevExpress.XtraScheduler;
using System;
using System.Collections.Generic;

namespace drametro.scheduler.desktop
{
	using Session = DevExpress.Xpo.Session;
	internal class LCTimeTable : XPObject, ILCDefaultObject
    {
		private int _ID;
		Guid _CreatorTherapist;
		string _Name;
		DateTime _Start;

		[Association("LCResource_LCTimeTable"), Persistent("ResourceOid")]
		public LCResource LCResource; // entspricht dem Mutterobjekt, sehr wichtig

		/// <summary>
		/// Marks the instance as the default, which OnSaving refuses to store.
		/// </summary>
		internal LCTimeTable() { IsDefault = true; }

		public LCTimeTable(UnitOfWork session) : base(session) { }

		public bool IsDefault { get; }

        [Association("LCTimeTable_LCWorkTime"), Aggregated]
		public XPCollection<LCWorkTime> Coll_LCWorkTime
		{
			get
			{
				XPCollection<LCWorkTime> result = GetCollection<LCWorkTime>("Coll_LCWorkTime");
				result.DeleteObjectOnRemove = true;
				if (result.Sorting.Count == 0)
					result.Sorting = new SortingCollection(new SortProperty[] { new SortProperty("Day", DevExpress.Xpo.DB.SortingDirection.Ascending), new SortProperty("Start", DevExpress.Xpo.DB.SortingDirection.Ascending) });
				return result;
			}
		}

		public int ID
		{
			get { return _ID; }
			set { SetPropertyValue("ID", ref _ID, value); }
		}

		public Guid CreatorTherapist
		{
			get { return _CreatorTherapist; }
			set { SetPropertyValue("CreatorTherapist", ref _CreatorTherapist, value); }
		}

		public string Name
		{
			get { return _Name; }
			set { SetPropertyValue("Name", ref _Name, value); }
		}

		public DateTime Start
		{
			get { return _Start; }
			set { SetPropertyValue("Start", ref _Start, value); }
		}

        /// <summary>
        /// Returns the work hours for the specified date. Time tables are taken into account.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
		public List<TimeOfDayInterval> WorkTimes(DateTime date)
		{
            //durch die DayOfWeek mapping in LCWorkTime.Day mit Montag=1, Samstag=6, Sonntag is mon 0 zaheln, ist die Zuordnung unten eindeutig intuitiv
            int dayofweek = DateTimeHelper.DayOfWeekEU(date); //wir mappen hier einfach die UI Tage ueber LCWorkTime.Day
			var toiList = new List<TimeOfDayInterval>();
			foreach (var wt in Coll_LCWorkTime)
				if (wt.Day == dayofweek) toiList.Add(wt.TimeOfDayInterval);
			// A day without entries yields a single Empty interval rather than an empty list.
			// DefaultWorkTimes instead returns an empty list for weekends.
			if (toiList.Count == 0) toiList.Add(TimeOfDayInterval.Empty);
            return toiList;
        }

        /// <summary>
        /// Add the default working hours.
        /// </summary>
		public void AddDefaultWorkTime()
		{
            // Only fills an empty table; existing entries are kept.
            if (Coll_LCWorkTime.Count > 0) return;
            // Days 1 to 5, Monday to Friday, each get 8–12 and 14–18, which is 8 hours.
            for (int i = 1; i < 6; i++)
                Coll_LCWorkTime.AddRange(DefaultWorkDay(Coll_LCWorkTime.Session, i));
		}

        /// <summary>
        /// Returns the default working hours for the specified date.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
		public static List<TimeOfDayInterval> DefaultWorkTimes(DateTime date)
        {
            //durch die DayOfWeek mapping in LCWorkTime.Day mit Montag=1, Samstag=6, Sonntag is mon 0 zaheln, ist die Zuordnung unten eindeutig intuitiv
            int dayofweek = DateTimeHelper.DayOfWeekEU(date); //wir mappen hier einfach die UI Tage ueber LCWorkTime.Day
            var toiList = new List<TimeOfDayInterval>();
			if (dayofweek > 0 && dayofweek < 6)
			{
				toiList.Add(new TimeOfDayInterval(TimeSpan.FromHours(8), TimeSpan.FromHours(12)));
				toiList.Add(new TimeOfDayInterval(TimeSpan.FromHours(14), TimeSpan.FromHours(18)));
			}
			return toiList;
		}

        /// <summary>
        /// Gets the default working hours for the specified day.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
		public static List<LCWorkTime> DefaultWorkDay(Session session, int date)
        {
            var dayWT = new List<LCWorkTime>();
			if (date > 0 && date < 6)
			{
                dayWT.Add(new LCWorkTime(session, date, 8, 12));
                dayWT.Add(new LCWorkTime(session, date, 14, 18));
			}
			return dayWT;
		}

        /// <summary>
        /// Standard timetable when nothing is defined.
        /// </summary>
        public static LCTimeTable DefaultTimeTable
        {
            get
            {
                LCTimeTable ltt = new LCTimeTable();
                ltt.AddDefaultWorkTime();
                return ltt;
            }
        }

		protected override void OnSaving()
		{
			// Default timetables throw when saved.
			if (IsDefault) throw new Exception("Default ist nicht speicherbar!");
			base.OnSaving();
		}

		public override string ToString()
		{
			if (IsDefault)
				return "Standard Zeitplan";
			else
				return string.Format("{0}: gültig ab {1}", Name, Start.ToShortDateString());
		}
	}

    /// <summary>
    /// Provides the ability to customize the working time information in LCTimeTable.
    /// </summary>
	internal class EditableWorkTimes
	{
		private bool _IsLoading;
		private Dictionary<int, List<TimeOfDayInterval>> _WorkTimes = new Dictionary<int, List<TimeOfDayInterval>>();
		public readonly LCTimeTable TimeTable;

		public EditableWorkTimes(LCTimeTable timeTable)
		{
			try
			{
				// Adds made while loading do not set IsDirty; finally resets the flag even if
				// reading throws.
				_IsLoading = true;
				TimeTable = timeTable;
				foreach (var wt in TimeTable.Coll_LCWorkTime)
					AddWorkTime(wt.Day, wt.TimeOfDayInterval);
			}
			finally { _IsLoading = false; }
		}

		public bool IsDefault => TimeTable.IsDefault;
		public bool IsDirty { get; private set; }

		public void AddWorkTime(int day, TimeOfDayInterval interval)
        {
			// Any add after construction marks the table dirty, even when the interval is already
			// covered.
			IsDirty = !_IsLoading;
			List<TimeOfDayInterval> toiList;
			_WorkTimes.TryGetValue(day, out toiList);
			if (toiList == null)
			{
				toiList = new List<TimeOfDayInterval>();
				toiList.Add(interval.Clone());
				_WorkTimes.Add(day, toiList);
			}
			else
			{
				// Every stored interval that overlaps the new one is taken out and united with it.
				// Stored 8–10 and 11–13 plus 9:30–11:30 become one 8–13.
				var toiSplits = new List<TimeOfDayInterval>();
				foreach (var toi in toiList)
					if (!TimeOfDayInterval.Intersect(toi, interval).Equals(TimeOfDayInterval.Empty)) toiSplits.Add(toi);

                foreach (var toi in toiSplits) toiList.Remove(toi);
                for (int i = 0; i < toiSplits.Count; i++)
                    interval = TimeOfDayInterval.Union(interval, toiSplits[i]);
                toiList.Add(interval);
			}
		}

		public void RemoveWorkTime(int day, TimeOfDayInterval interval)
		{
			// Removal works on boundary points. Stored 8–18 minus 12–14 gives the points 8 and 18,
			// plus the cut points 12 and 14. Sorted to 8, 12, 14, 18, they pair into 8–12 and
			// 14–18. Points inside the removed interval are dropped.
			IsDirty = true;
			List<TimeOfDayInterval> toiList;
			_WorkTimes.TryGetValue(day, out toiList);
			if (toiList == null) return;
			IComparer<TimeSpan> comp = new SortedWorkTimeComparer();
			SortedList<TimeSpan> preSortedList = new SortedList<TimeSpan>(comp);
			SortedList<TimeSpan> sortedList = new SortedList<TimeSpan>(comp);
			foreach (var toi in toiList)
			{
				preSortedList.Add(toi.Start);
				preSortedList.Add(toi.End);
				if (interval.Start > toi.Start && interval.Start < toi.End) sortedList.Add(interval.Start);
				if (interval.End < toi.End && interval.End > toi.Start) sortedList.Add(interval.End);
			}
			// Even positions are starts, odd ones ends: an end on the removed start and a start on the
			// removed end stay, so removing exactly the gap 12–14 from 8–12 and 14–18 keeps both.
			for (int i = 0; i < preSortedList.Count; i++)
				if (preSortedList[i] < interval.Start || (i % 2 == 1 && preSortedList[i] == interval.Start))
					sortedList.Add(preSortedList[i]);
				else if (preSortedList[i] > interval.End || (i % 2 == 0 && preSortedList[i] == interval.End))
					sortedList.Add(preSortedList[i]);
			toiList.Clear();
			for (int i = 0; i < sortedList.Count; i += 2)
				toiList.Add(new TimeOfDayInterval(sortedList[i], sortedList[i + 1]));
		}

		public bool IsWorkTime(int day, TimeOfDayInterval interval)
		{
			List<TimeOfDayInterval> toiList;
			_WorkTimes.TryGetValue(day, out toiList);
			if (toiList == null) return false;
			foreach (var toi in toiList)
				if (toi.IntersectsWithExcludingBounds(interval)) return true;
			return false;
		}

		public void Accept()
		{
			// Default tables, unchanged edits and an empty map leave the stored entries as they
			// are.
			if (IsDefault || !IsDirty || _WorkTimes.Count == 0) return;
			// Each removal deletes the row (DeleteObjectOnRemove); the collection is then rebuilt
			// from the map.
			while (TimeTable.Coll_LCWorkTime.Count > 0)
				TimeTable.Coll_LCWorkTime.Remove(TimeTable.Coll_LCWorkTime[0]);
			foreach (var dict in _WorkTimes)
			{
				foreach (var wt in dict.Value)
					TimeTable.Coll_LCWorkTime.Add(new LCWorkTime(TimeTable.Coll_LCWorkTime.Session, dict.Key, wt));
			}
			IsDirty = false;
		}

		private class SortedWorkTimeComparer : IComparer<TimeSpan>
		{
			public int Compare(TimeSpan x, TimeSpan y)
			{
				return x.CompareTo(y);
			}
		}
	}
}
