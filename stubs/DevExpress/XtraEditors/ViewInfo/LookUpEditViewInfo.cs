// Stand-in for DevExpress (not served by any registry): view info of a look-up editor.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class LookUpEditViewInfo : BaseEditViewInfo
    {
        public LookUpEditViewInfo(RepositoryItem item) : base(item)
        {
        }
    }
}
