// Stand-in for DevExpress (not served by any registry): shows the tool tips of the controls it is set on.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipController : Component
    {
        readonly ToolTip _ToolTip = new ToolTip();

        public ToolTipController()
        {
        }

        public ToolTipController(IContainer container)
        {
            container?.Add(this);
        }

        public void SetToolTip(Control control, string text)
        {
            _ToolTip.SetToolTip(control, text);
        }

        public string GetToolTip(Control control)
        {
            return _ToolTip.GetToolTip(control);
        }

        /// <summary> Asks which tool tip to show for an object of a control (the tab pages' headers ask here). </summary>
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing) _ToolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
