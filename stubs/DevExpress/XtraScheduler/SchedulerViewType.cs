// Stand-in for DevExpress (not served by any registry): the views of the scheduler.
namespace DevExpress.XtraScheduler
{
    public enum SchedulerViewType { Day, Week, Month, WorkWeek, Timeline }
}
