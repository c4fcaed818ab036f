// Stand-in for DevExpress (not served by any registry): layout and state of an editor for drawing.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item)
        {
            Item = item;
        }

        public RepositoryItem Item { get; }
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
        public object EditValue { get; set; }
        public string DisplayText { get; set; }
    }
}
