// Stand-in for DevExpress (not served by any registry): the option groups and appearance of the scheduler control.
using DevExpress.Utils;

namespace DevExpress.XtraScheduler
{
    public class SchedulerOptionsBehavior
    {
        public bool SelectOnRightClick { get; set; }
        public bool UseAsyncMode { get; set; }
    }

    public class SchedulerOptionsCustomization
    {
        public bool AllowAppointmentMultiSelect { get; set; } = true;
        public bool AllowDisplayAppointmentFlyout { get; set; } = true;
        public UsedAppointmentType AllowInplaceEditor { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowAppointmentCreate { get; set; } = UsedAppointmentType.All;
    }

    public class SchedulerOptionsView
    {
        public FirstDayOfWeek FirstDayOfWeek { get; set; } = FirstDayOfWeek.System;
        public SchedulerResourceHeaderOptions ResourceHeaders { get; } = new SchedulerResourceHeaderOptions();

        /// <summary> The previous/next appointment buttons and the tooltips of appointments (kept; neither is shown). </summary>
        public NavigationButtonOptions NavigationButtons { get; } = new NavigationButtonOptions();
        public ToolTipVisibility ToolTipVisibility { get; set; }
    }

    public class NavigationButtonOptions
    {
        public NavigationButtonVisibility Visibility { get; set; }
    }

    /// <summary> Options of a range control bound to the scheduler (kept; there is none). </summary>
    public class SchedulerOptionsRangeControl
    {
        public bool AllowChangeActiveView { get; set; } = true;
    }

    public class SchedulerResourceHeaderOptions
    {
        /// <summary>0: as high as the caption needs.</summary>
        public int Height { get; set; }
    }

    public class ResourceNavigator
    {
        public ResourceNavigatorVisibility Visibility { get; set; }
    }

    public class DateNavigationBar
    {
        public bool Visible { get; set; } = true;
    }

    public class SchedulerAppearance
    {
        public AppearanceObject HeaderCaption { get; } = new AppearanceObject();
        public AppearanceObject AlternateHeaderCaption { get; } = new AppearanceObject();
    }

    public class AppointmentDisplayOptions
    {
        public AppointmentTimeVisibility StartTimeVisibility { get; set; }
        public AppointmentTimeVisibility EndTimeVisibility { get; set; }
        public AppointmentStatusDisplayType StatusDisplayType { get; set; } = AppointmentStatusDisplayType.Time;
        public bool ShowReminder { get; set; } = true;
    }
}
