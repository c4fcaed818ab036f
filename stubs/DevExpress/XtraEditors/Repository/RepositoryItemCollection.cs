// Stand-in for DevExpress (not served by any registry): the editor settings a bar manager holds.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        /// <summary> The settings with that Name; null if none. </summary>
        public RepositoryItem this[string name] { get { return this.FirstOrDefault(i => i.Name == name); } }

        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items) Add(item);
        }
    }
}
