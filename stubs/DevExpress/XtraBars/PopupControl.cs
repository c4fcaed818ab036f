// Stand-in for DevExpress (not served by any registry): a control shown as a popup (below a drop-down button);
// CloseUp tells that it closed.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars
{
    public class PopupControl : PanelControl
    {
        public event EventHandler CloseUp;

        /// <summary>Shows the control in a drop-down at the screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            Visible = true;
            var host = new ToolStripControlHost(this) { AutoSize = false, Size = Size };
            var dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) =>
            {
                dropDown.Items.Remove(host);
                Visible = false;
                CloseUp?.Invoke(this, EventArgs.Empty);
            };
            dropDown.Show(screenPoint);
        }
    }

    public class PopupControlContainer : PopupControl
    {
    }
}
