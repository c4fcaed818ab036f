// Stand-in for DevExpress (not served by any registry): the editor settings a bar manager holds.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
    }
}
