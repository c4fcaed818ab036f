// Stand-in for DevExpress (not served by any registry): the views of the scheduler.
namespace DevExpress.XtraScheduler
{
    /// <summary>
    /// Lacks the Gantt, full-week, agenda and year values that the DevExpress enum also has.
    /// </summary>
    public enum SchedulerViewType { Day, Week, Month, WorkWeek, Timeline }

    public enum SchedulerGroupType { None, Date, Resource }

    public enum FirstDayOfWeek { System, Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }

    public enum NavigationButtonVisibility { Auto, Always, Never }

    public enum AppointmentStatusDisplayType { Never, Time, Bounds }

    public enum AppointmentTimeVisibility { Auto, Always, Never }

    public enum ResourceNavigatorVisibility { Auto, Always, Never }

    public enum ToolTipVisibility { Standard, Always, Never }

    public enum CurrentTimeVisibility { Auto, Always, Never }

    public enum TimeMarkerVisibility { TodayView, Always, Never }

    /// <summary>Which appointments a customization applies to.</summary>
    [System.Flags]
    public enum UsedAppointmentType { None = 0, NonRecurring = 1, Recurring = 2, ExceptionOccurrence = 4, Custom = 8, All = 15 }
}
