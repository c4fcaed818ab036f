// Stand-in for DevExpress (not served by any registry): a scheduler storage (appointments and resources).
namespace DevExpress.XtraScheduler
{
    public interface ISchedulerStorageBase
    {
        IResourceStorageBase Resources { get; }
    }
}
