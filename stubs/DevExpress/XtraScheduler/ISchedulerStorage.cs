// Stand-in for DevExpress (not served by any registry): the storage a scheduler control shows.
namespace DevExpress.XtraScheduler
{
    public interface ISchedulerStorage : ISchedulerStorageBase
    {
    }
}
