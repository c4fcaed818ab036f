// Stand-in for DevExpress (not served by any registry): base of the controls that hold in-place editors and
// show tool tips through a ToolTipController.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Container
{
    public class EditorContainer : Control
    {
        public ToolTipController ToolTipController { get; set; }
    }
}
