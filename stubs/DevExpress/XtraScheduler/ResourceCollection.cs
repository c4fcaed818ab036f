// Stand-in for DevExpress (not served by any registry): the resources of a resource storage, in column order.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraScheduler
{
    public class ResourceCollection : ResourceBaseCollection
    {
        /// <summary>The resource with this id; null if there is none.</summary>
        public Resource GetResourceById(object id)
        {
            return this.FirstOrDefault(r => Equals(r.Id, id));
        }

        /// <summary>Puts the resources (and so the columns) into the comparer's order.</summary>
        public void Sort(IComparer<Resource> comparer)
        {
            List<Resource> sorted = this.OrderBy(r => r, comparer).ToList();
            ClearItems();
            foreach (Resource resource in sorted) base.InsertItem(Count, resource);
        }
    }
}
