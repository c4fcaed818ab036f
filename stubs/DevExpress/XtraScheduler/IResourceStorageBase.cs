// Stand-in for DevExpress (not served by any registry): the resource part of a scheduler storage.
namespace DevExpress.XtraScheduler
{
    public interface IResourceStorageBase
    {
        ResourceBaseCollection Items { get; }
    }
}
