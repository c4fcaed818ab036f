// Stand-in for DevExpress (not served by any registry): the id of "no resource" (an appointment without resources,
// the one column of an ungrouped view).
namespace DevExpress.XtraScheduler
{
    public sealed class EmptyResourceId
    {
        EmptyResourceId() { }

        public static readonly object Id = new EmptyResourceId();

        public override string ToString() => "EmptyResourceId";
    }

    public static class ResourceEmpty
    {
        public static object Id => EmptyResourceId.Id;

        /// <summary>The resource of the columns of an ungrouped view.</summary>
        public static readonly Resource Resource = new Internal.Implementations.ResourceInstance(null, null);
    }
}
