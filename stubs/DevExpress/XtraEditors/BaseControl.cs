// Stand-in for DevExpress (not served by any registry): base of the DevExpress controls that show tool tips
// through a ToolTipController.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class BaseControl : Control
    {
        public ToolTipController ToolTipController { get; set; }
    }
}
