// Stand-in for DevExpress (not served by any registry): settings of a number editor with spin buttons; a grid
// cell with them is laid out in a BaseSpinEditViewInfo.
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName { get { return "SpinEdit"; } }

        protected internal override BaseEditViewInfo CreateViewInfo()
        {
            return new BaseSpinEditViewInfo(this);
        }
    }
}
