// Stand-in for DevExpress (not served by any registry): the source of a scheduler report's data.
namespace DevExpress.XtraScheduler.Reporting
{
    public abstract class SchedulerPrintAdapter
    {
    }
}
