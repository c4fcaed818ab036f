// Stand-in for DevExpress (not served by any registry): view info of an image combo box.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class ImageComboBoxEditViewInfo : BaseEditViewInfo
    {
        public ImageComboBoxEditViewInfo(RepositoryItem item) : base(item)
        {
        }
    }
}
