// Stand-in for DevExpress (not served by any registry): the ids of the resources an appointment belongs to.
using System.Collections;
using System.Collections.ObjectModel;

namespace DevExpress.XtraScheduler
{
    public class ResourceIdCollection : Collection<object>
    {
        public void AddRange(IEnumerable ids)
        {
            foreach (object id in ids) Add(id);
        }
    }
}
