// Stand-in for DevExpress (not served by any registry): view info of a popup container editor.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class PopupContainerEditViewInfo : BaseEditViewInfo
    {
        public PopupContainerEditViewInfo(RepositoryItem item) : base(item)
        {
        }
    }
}
