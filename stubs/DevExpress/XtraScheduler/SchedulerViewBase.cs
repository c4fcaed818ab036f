// Stand-in for DevExpress (not served by any registry): a view of the scheduler control: the days it shows from the
// control's Start, and the layout (ViewInfo) it is drawn with.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraScheduler.Drawing;

namespace DevExpress.XtraScheduler
{
    public abstract class SchedulerViewBase
    {
        bool _Enabled = true;

        internal SchedulerViewBase(SchedulerControl control)
        {
            Control = control;
        }

        public SchedulerControl Control { get; }

        public abstract SchedulerViewType Type { get; }

        public bool Enabled { get { return _Enabled; } set { _Enabled = value; } }

        public NavigationButtonVisibility NavigationButtonVisibility { get; set; }

        public AppointmentDisplayOptions AppointmentDisplayOptions { get; } = new AppointmentDisplayOptions();

        public SchedulerGroupType GroupType { get { return Control.GroupType; } set { Control.GroupType = value; } }

        /// <summary>The layout of the view as the control shows it now.</summary>
        public SchedulerViewInfoBase ViewInfo => Control.pGetViewInfo(this);

        /// <summary>The resource of the selected cells.</summary>
        public Resource SelectedResource => Control.SelectedResource;

        /// <summary>The first day shown when the control's Start is the given date.</summary>
        internal virtual DateTime pFirstDay(DateTime start) => start.Date;

        /// <summary>The days shown from the first day on.</summary>
        internal abstract IEnumerable<DateTime> pDays(DateTime firstDay);

        public TimeIntervalCollection GetVisibleIntervals()
        {
            var days = pDays(pFirstDay(Control.Start)).ToList();
            var result = new TimeIntervalCollection();
            result.Add(new TimeInterval(days.First(), days.Last().AddDays(1)));
            return result;
        }

        /// <summary>Shows the intervals: the control's Start moves to their start.</summary>
        public virtual void SetVisibleIntervals(TimeIntervalCollection intervals)
        {
            Control.Start = intervals.Start;
        }

        /// <summary>The visible resources, in column order.</summary>
        public ResourceBaseCollection GetResources()
        {
            return new ResourceBaseCollection(Control.pVisibleResources());
        }

        public void LayoutChanged() => Control.pLayoutChanged();

        public void SelectAppointment(Appointment appointment) => Control.pSelectAppointment(appointment);

        internal DateTime pWeekStart(DateTime date)
        {
            DayOfWeek first = Control.pFirstDayOfWeek;
            return date.Date.AddDays(-(((int)date.DayOfWeek - (int)first + 7) % 7));
        }
    }

    /// <summary>Days side by side, divided into time cells of TimeScale.</summary>
    public class DayView : SchedulerViewBase
    {
        int _DayCount = 1;
        TimeSpan _TimeScale = TimeSpan.FromMinutes(30);
        bool _ShowWorkTimeOnly;
        TimeOfDayInterval _WorkTime = new TimeOfDayInterval(TimeSpan.FromHours(8), TimeSpan.FromHours(17));

        internal DayView(SchedulerControl control) : base(control) { }

        public override SchedulerViewType Type => SchedulerViewType.Day;

        public int DayCount { get { return _DayCount; } set { _DayCount = value; Control.pLayoutChanged(); } }

        public TimeSpan TimeScale { get { return _TimeScale; } set { _TimeScale = value; Control.pLayoutChanged(); } }

        public bool ShowWorkTimeOnly { get { return _ShowWorkTimeOnly; } set { _ShowWorkTimeOnly = value; Control.pLayoutChanged(); } }

        /// <summary>The time of day shown with ShowWorkTimeOnly.</summary>
        public TimeOfDayInterval WorkTime { get { return _WorkTime; } set { _WorkTime = value; Control.pLayoutChanged(); } }

        public TimeSpan TopRowTime { get; set; }
        public bool ShowAllDayArea { get; set; } = true;
        public bool ShowMoreButtons { get; set; } = true;
        public int StatusLineWidth { get; set; }
        public int GroupSeparatorWidth { get; set; }
        public int ResourcesPerPage { get; set; }
        public SchedulerAppearance Appearance { get; } = new SchedulerAppearance();
        public TimeRulerCollection TimeRulers { get; } = new TimeRulerCollection();
        public TimeSlotCollection TimeSlots { get; } = new TimeSlotCollection();

        internal override IEnumerable<DateTime> pDays(DateTime firstDay) => Enumerable.Range(0, Math.Max(DayCount, 0)).Select(i => firstDay.AddDays(i)).DefaultIfEmpty(firstDay);

        /// <summary>Shows the days of the intervals: Start moves to the first, DayCount covers them all.</summary>
        public override void SetVisibleIntervals(TimeIntervalCollection intervals)
        {
            Control.pBatch(() =>
            {
                DayCount = Math.Max(1, (int)Math.Ceiling((intervals.End - intervals.Start.Date).TotalDays));
                Control.Start = intervals.Start;
            });
        }
    }

    /// <summary>The work days of the week of Start.</summary>
    public class WorkWeekView : DayView
    {
        internal WorkWeekView(SchedulerControl control) : base(control) { }

        public override SchedulerViewType Type => SchedulerViewType.WorkWeek;

        public bool ShowFullWeek { get; set; }

        internal override DateTime pFirstDay(DateTime start) => pWeekStart(start);

        internal override IEnumerable<DateTime> pDays(DateTime firstDay)
        {
            WeekDays work = Control.WorkDays.GetWorkDays();
            var days = Enumerable.Range(0, 7).Select(i => firstDay.AddDays(i)).ToList();
            var shown = days.Where(d => ShowFullWeek || (work & (WeekDays)(1 << (int)d.DayOfWeek)) != 0).ToList();
            return shown.Count > 0 ? shown : days;
        }

        public override void SetVisibleIntervals(TimeIntervalCollection intervals)
        {
            Control.Start = intervals.Start;
        }
    }

    /// <summary>The seven days of the week of Start, each a list of its appointments.</summary>
    public class WeekView : SchedulerViewBase
    {
        internal WeekView(SchedulerControl control) : base(control) { }

        public override SchedulerViewType Type => SchedulerViewType.Week;

        internal override DateTime pFirstDay(DateTime start) => pWeekStart(start);

        internal override IEnumerable<DateTime> pDays(DateTime firstDay) => Enumerable.Range(0, pWeeks * 7).Select(i => firstDay.AddDays(i));

        internal virtual int pWeeks => 1;
    }

    /// <summary>WeekCount weeks from the week of Start.</summary>
    public class MonthView : WeekView
    {
        internal MonthView(SchedulerControl control) : base(control) { }

        public override SchedulerViewType Type => SchedulerViewType.Month;

        public int WeekCount { get; set; } = 5;

        internal override int pWeeks => Math.Max(1, WeekCount);
    }

    /// <summary>A row per resource, a column per day (IntervalCount days from Start).</summary>
    public class TimelineView : SchedulerViewBase
    {
        internal TimelineView(SchedulerControl control) : base(control) { }

        public override SchedulerViewType Type => SchedulerViewType.Timeline;

        public int IntervalCount { get; set; } = 10;

        internal override IEnumerable<DateTime> pDays(DateTime firstDay) => Enumerable.Range(0, Math.Max(1, IntervalCount)).Select(i => firstDay.AddDays(i));
    }
}
