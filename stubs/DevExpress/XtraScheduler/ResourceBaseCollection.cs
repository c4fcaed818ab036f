// Stand-in for DevExpress (not served by any registry): the resources of a storage.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraScheduler
{
    public class ResourceBaseCollection : Collection<Resource>
    {
        public ResourceBaseCollection() { }

        internal ResourceBaseCollection(IEnumerable<Resource> resources)
        {
            foreach (Resource resource in resources) Add(resource);
        }
    }
}
