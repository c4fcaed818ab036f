// Stand-in for DevExpress (not served by any registry): what lies under a point of a scheduler view.
namespace DevExpress.XtraScheduler.Drawing
{
    public enum SchedulerHitTest
    {
        None, Cell, AppointmentContent, AppointmentResizingTopEdge, AppointmentResizingBottomEdge,
        AppointmentResizingLeftEdge, AppointmentResizingRightEdge, DayHeader, ResourceHeader, Ruler,
    }

    public class SchedulerHitInfo
    {
        /// <summary>Nothing hit.</summary>
        public static readonly SchedulerHitInfo None = new SchedulerHitInfo(SelectableIntervalViewInfo.Empty, SchedulerHitTest.None, null);

        public SchedulerHitInfo(SelectableIntervalViewInfo viewInfo, SchedulerHitTest hitTest, SchedulerHitInfo nextHitInfo)
        {
            ViewInfo = viewInfo;
            HitTest = hitTest;
            NextHitInfo = nextHitInfo;
        }

        public SchedulerHitTest HitTest { get; }

        public SelectableIntervalViewInfo ViewInfo { get; }

        /// <summary>The element below the hit one (the cell under an appointment); null if none.</summary>
        public SchedulerHitInfo NextHitInfo { get; }
    }
}
