// Stand-in for DevExpress (not served by any registry): a scheduler report's data taken from a storage.
namespace DevExpress.XtraScheduler.Reporting
{
    public class SchedulerStoragePrintAdapter : SchedulerPrintAdapter
    {
        public SchedulerStoragePrintAdapter(ISchedulerStorageBase storage)
        {
            SchedulerStorage = storage;
        }

        public ISchedulerStorageBase SchedulerStorage { get; set; }
    }
}
