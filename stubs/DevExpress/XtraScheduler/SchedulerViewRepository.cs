// Stand-in for DevExpress (not served by any registry): the views of a scheduler control; the agenda, Gantt, full-week
// and year views are switched off (Enabled only).
namespace DevExpress.XtraScheduler
{
    public class SchedulerViewRepository
    {
        internal SchedulerViewRepository(SchedulerControl control)
        {
            DayView = new DayView(control);
            WorkWeekView = new WorkWeekView(control);
            WeekView = new WeekView(control);
            MonthView = new MonthView(control);
            TimelineView = new TimelineView(control);
        }

        public DayView DayView { get; }
        public WorkWeekView WorkWeekView { get; }
        public WeekView WeekView { get; }
        public MonthView MonthView { get; }
        public TimelineView TimelineView { get; }
        public SwitchedOffView AgendaView { get; } = new SwitchedOffView();
        public SwitchedOffView GanttView { get; } = new SwitchedOffView();
        public SwitchedOffView FullWeekView { get; } = new SwitchedOffView();
        public YearView YearView { get; } = new YearView();

        internal SchedulerViewBase this[SchedulerViewType type]
        {
            get
            {
                switch (type)
                {
                    case SchedulerViewType.Day: return DayView;
                    case SchedulerViewType.WorkWeek: return WorkWeekView;
                    case SchedulerViewType.Week: return WeekView;
                    case SchedulerViewType.Month: return MonthView;
                    default: return TimelineView;
                }
            }
        }
    }

    /// <summary>A view this stand-in does not show.</summary>
    public class SwitchedOffView
    {
        /// <summary>
        /// Starts false here, whereas DevExpress views are enabled unless switched off.
        /// </summary>
        public bool Enabled { get; set; }
    }

    public class YearView : SwitchedOffView
    {
        public bool UseOptimizedScrolling { get; set; }
    }
}
