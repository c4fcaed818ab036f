// Stand-in for DevExpress (not served by any registry): a resource (column) of the scheduler storage.
namespace DevExpress.XtraScheduler
{
    public interface Resource
    {
        object Id { get; }
    }
}
