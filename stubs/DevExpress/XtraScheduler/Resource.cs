// Stand-in for DevExpress (not served by any registry): a resource (column) of the scheduler storage.
namespace DevExpress.XtraScheduler
{
    public interface Resource
    {
        object Id { get; }

        string Caption { get; }

        /// <summary>Hidden resources get no column.</summary>
        bool Visible { get; set; }

        /// <summary>
        /// The data object the resource was loaded from.
        /// </summary>
        object GetSourceObject(ISchedulerStorageBase storage);
    }
}
